/*
 * Scales a quad to cover the camera view at its local depth while keeping the texture's aspect.
 * The visible height at depth z is 2·tan(fov/2)·z, so fov 60 and z 10 give about 11.55.
 */
using UnityEngine;
using UnityDI;
using MH;

public class QuadFitter : MonoBehaviour
{
    public Camera cam;
    private float textureAspect;

    void Start()
    {
        UpdateQuad();
    }

    public void UpdateQuad()
    {
        float vMax;
        vMax = 2 * Mathf.Tan(0.5f * cam.fieldOfView * Mathf.Deg2Rad) * transform.localPosition.z;
        var texture = GetComponent<Renderer>().material.mainTexture;
        textureAspect = texture.width/(float) texture.height;

        transform.localScale = new Vector3(vMax * textureAspect, vMax, 1);
        // When the camera is wider than the texture, width follows the camera instead: with a 16:9
        // camera and a 4:3 texture the quad becomes about 20.53 by 15.40.
        if (cam.aspect > textureAspect)
        {
            var scaleFactor = vMax*cam.aspect;
            transform.localScale = new Vector3(scaleFactor, scaleFactor/textureAspect, 1);
        }
    }
}
