/*
 * Shows one weapon chosen at random from the array and hides all the others on Start.
 */
using UnityEngine;

public class MonsterWeaponRandomizer : MonoBehaviour
{
	[SerializeField] GameObject[] weapons = null;

	void Start()
	{
		int randomIndex = Random.Range( 0, weapons.Length );
		foreach( var weapon in weapons )
		{
			weapon.SetActive( false );
		}
		weapons[randomIndex].SetActive( true );
	}
}
