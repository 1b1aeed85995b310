/*
 * Pulses the Image alpha between 0 and 1 with a sine that advances 5 degrees per fixed step.
 */
using UnityEngine;
using UnityEngine.UI;

public class TweenAlpha : MonoBehaviour
{

	private Image _image;
	private int i;

	void Start ()
    {
	    _image = GetComponent<Image>();
	}


	void FixedUpdate ()
	{
	    _image.color = new Color(_image.color.r, _image.color.g, _image.color.b, 0.5f + 0.5f * Mathf.Sin(i * Mathf.Deg2Rad * 5.0f));
		i ++;
	}

}
