/*
 * Every frame, in edit mode too, drops the object to height zero while keeping x and z.
 */
using UnityEngine;

namespace MH
{
	[ExecuteInEditMode]
	public class BlobShadow : MonoBehaviour 
	{
#region MonoBehaviour methods

		void Update()
		{
			transform.position = new Vector3(transform.position.x, 0, transform.position.z);
		}

#endregion
	}
}
