/*
 * Tutorial marker that sticks to a target with an offset and keeps its border shader and position
 * in step with Size. ExecuteInEditMode makes it refresh in the editor too.
 */
using UnityEngine;

namespace MH
{
    [ExecuteInEditMode]
	public class Marker : MonoBehaviour 
	{
		public Transform Target;
        public UnityEngine.Vector3 Offset;

        private Transform currentTrns;

        public UnityEngine.Vector3 Size 
		{
			get 
			{
				return _size;
			}
			set 
			{
				_size = value;
				_borderMaterial.SetVector("_Size", new Vector4(value.x, value.y, 0, 0));
				// The border sits below the centre by half the height, divided by the border's
				// lossy scale. Example: a Size.y of 2 with a lossy y of 2 gives -0.5, minus the
				// parent offset and Offset.
				_border.transform.localPosition = new Vector3(0, -value.y / (_borderLossyScale.y * 2), 0) - _parentOffset - Offset;
			}
		} 
		
		[SerializeField] private Vector3 _borderLossyScale;
		
		[SerializeField] Vector3 _size;
		
        [SerializeField] GameObject _border;

        [SerializeField] Vector3 _parentOffset;

        [SerializeField] Material _borderMaterial;

        void Start () 
		{
            currentTrns = transform;
			_borderLossyScale = _border.transform.lossyScale;
		}

        void Update()
        {

            // The double negation uses Unity's object-to-bool conversion, so this passes only when
            // Target exists.
            if (!!Target)
            {
                currentTrns.position = Target.position + Offset;
                currentTrns.rotation = Quaternion.identity;
            }
            // Assigning Size to itself runs the setter every frame, so material and border changes
            // made in the inspector take effect.
            Size = Size;
        }
	}
}
