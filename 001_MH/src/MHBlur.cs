/*
 * Tunes the base blur on wake: High quality gets less downsampling and a smaller size, while any
 * other quality, or none, gets the cheaper values.
 */
using UnityEngine;
using MH;

public class MHBlur : Blur
{
	public override void Awake()
	{
		base.Awake();

		if (QualityManager.instance != null && QualityManager.instance.CurrentQuality == QualityManager.Quality.High)
		{
			downsample = 1;
			blurSize = 1.96f;
			blurIterations = 1;
		}
		else
		{
			downsample = 2;
			blurSize = 2.15f;
			blurIterations = 1;
		}		
	}
}
