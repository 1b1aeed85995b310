/*
 * Copies the owner Selectable's normal or disabled color onto this object's Graphic. It polls
 * interactable every frame and repaints only when the value changes. Without an owner, the
 * component disables itself in Start.
 */
namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    [RequireComponent(typeof(Graphic))]
    [ExecuteInEditMode]
    public class InhearitColor : MonoBehaviour
    {
        [SerializeField]
        private Selectable _owner;

        /// <summary>
        /// The last interactable value applied; Update compares against it to avoid repainting
        /// every frame.
        /// </summary>
        private bool _lastSelectedValue;
        Graphic _target;

        private void Start()
        {
            if (_owner == null)
            {
                enabled = false; 
                return;
            }
            _target = GetComponent<Graphic>();
            
            UpdateColor();
        }

        private void Update()
        {
            if (_owner != null && _lastSelectedValue != _owner.interactable)
            {
                UpdateColor();
            }
        }

        void UpdateColor()
        {
            _target.color = _owner.interactable ? _owner.colors.normalColor : _owner.colors.disabledColor;
            _lastSelectedValue = _owner.interactable; 
        }
    }
}
