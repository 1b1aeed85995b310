/*
 * The cameras that take turns rendering the scene. Push enables the new camera and disables the one
 * below it; Pop disables the top camera and enables the one beneath. Cameras destroyed while in the
 * stack are skipped.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MH
{
    public class CameraStack
    {
        private readonly List<Camera> _cameras = new List<Camera>();

        public Camera TopCamera
        {
            get
            {
                _cameras.RemoveAll(c => c == null);
                return _cameras.Count > 0 ? _cameras[_cameras.Count - 1] : null;
            }
        }

        public void Push(Camera camera)
        {
            var top = TopCamera;
            if (top != null && top != camera)
            {
                top.enabled = false;
            }
            _cameras.Remove(camera);
            _cameras.Add(camera);
            camera.enabled = true;
        }

        public void Pop()
        {
            var top = TopCamera;
            if (top == null)
            {
                return;
            }
            top.enabled = false;
            _cameras.RemoveAt(_cameras.Count - 1);

            var below = TopCamera;
            if (below != null)
            {
                below.enabled = true;
            }
        }

        public void SetTopCameraCullingMask(int mask)
        {
            var top = TopCamera;
            if (top != null)
            {
                top.cullingMask = mask;
            }
        }
    }
}
