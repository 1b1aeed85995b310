/*
 * An empty behaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class ButtonColor : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }
	// Update is called once per frame
    void Update()
    {
    }
}
