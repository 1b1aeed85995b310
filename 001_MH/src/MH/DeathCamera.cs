/*
 * On start, keeps the first DeathCameraTestSetup found in the scene and destroys the game objects
 * of all the others.
 */
using UnityEngine;
namespace MH
{
	public class DeathCamera : MonoBehaviour
	{
		void Start()
		{
			var cams = FindObjectsOfType<DeathCameraTestSetup>();
			for(int i = 0; i < cams.Length; i++)
			{
				if(i > 0) Destroy(cams[i].gameObject);
			}
		}
	}

}
