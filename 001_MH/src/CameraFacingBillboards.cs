/*
 * Caches the direct children once at start and resets their scale. Each frame, it turns every
 * child so its forward points along the main camera's up axis.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraFacingBillboards : MonoBehaviour
{
	private readonly List<Transform> _childrenCache = new List<Transform>();

    void Start()
	{
		for (var i = 0; i < transform.childCount; i++)
	    {
			_childrenCache.Add(transform.GetChild(i));
			transform.GetChild(i).localScale = Vector3.one;
	    }
    }

    void Update()
    {
        Camera cam = Camera.main;

        if (cam != null)
        {
            Vector3 camUp = cam.transform.rotation * Vector3.up;

	        for (var i = 0; i < _childrenCache.Count; i++)
	        {
		        var t = _childrenCache[i];
				// Even-indexed children use down as their up hint, and odd ones use up.
				t.LookAt(t.position + camUp, i % 2 == 0 ? Vector3.down : Vector3.up);
			}
        }
    }
}
