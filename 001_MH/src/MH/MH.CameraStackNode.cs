/*
 * On Start, injects the camera stack, applies QualityManager's rendering path, enables the camera
 * only if it is tagged IntroCamera, then pushes it onto the stack.
 */
using UnityDI;
using UnityEngine;

namespace MH
{
	public class CameraStackNode : MonoBehaviour
	{
		[Dependency]
		private CameraStack _stack;

		public bool State
		{
			get { return camera.enabled; }
			set { camera.enabled = value; }
		}

		private void Awake()
		{
			enabled = true;
		}

		private void Start()
		{
			ContainerHolder.Container.BuildUp(this);
			camera.renderingPath = QualityManager.instance.RenderingPath;
			State = tag == "IntroCamera";
			_stack.Push(camera);
		}
	}
}
