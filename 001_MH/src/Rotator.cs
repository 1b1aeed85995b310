/*
 * Each frame, spins the object about its local axes by X, Y and Z times a speed redrawn between
 * MinSpeed and MaxSpeed.
 */
using UnityEngine;

public class Rotator : MonoBehaviour {

	public float X = 1;
	public float Y = 1;
	public float Z = 1;
	public float MinSpeed = 0.1f;
	public float MaxSpeed = 5;
	// Update is called once per frame
	void Update () {

		transform.Rotate (X * Random.Range(MinSpeed,MaxSpeed), Y * Random.Range(MinSpeed,MaxSpeed), Z * Random.Range(MinSpeed,MaxSpeed), Space.Self);
	}
}
