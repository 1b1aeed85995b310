/*
 * Stands in for the image-effect Blur of the standard assets (a copy whose Awake is virtual): a
 * plain stand-in that keeps its settings and renders nothing.
 */
using UnityEngine;

public class Blur : MonoBehaviour
{
    public int downsample = 1;
    public float blurSize = 3f;
    public int blurIterations = 2;

    public virtual void Awake()
    {
    }
}
