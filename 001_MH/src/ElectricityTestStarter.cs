/*
 * On Start, builds every child Electricity bolt from the origin to 100 units along Z; with no
 * shoot point set, the start stays fixed.
 */
using UnityEngine;


public class ElectricityTestStarter : MonoBehaviour
{
    Vector3 startPosition = new Vector3(0, 0, 0);
    Vector3 endPosition = new Vector3(0, 0, 1) * 100;

	// Use this for initialization
	void Start ()
    {
        var list = GetComponentsInChildren<Electricity>();
        foreach(var item in list)
        {
            item.Generate(startPosition, endPosition);
        }
	}
	
}
