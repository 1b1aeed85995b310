/*
 * Activates or deactivates its object when the switcher changes the visibility of the object's
 * layer, unless Blocked is set.
 */
using MH;
using Evtedor;
using UnityEngine;


namespace MH
{
    public class VisibilityLayerDependent : MonoBehaviour
    {
        [SerializeField]
        private VisibilityLayer _layer;
        [UnityDI.Dependency]
        private VisibilityLayerSwitcher _visibilitySwitcher;

        public VisibilityLayer Layer
        {
            get
            {
                return _layer;
            }
            set
            {
                _layer = value;
            }
        }

        public bool Blocked
        {
            get;
            set;
        }

        private void Start()
        {
            // Outside the Location state nothing is injected or subscribed, so the object keeps
            // its current active state.
            if (GameStateManager.GameState != GameState.Location)
            {
                return;
            }
            ContainerHolder.Container.BuildUp(this);
            _visibilitySwitcher.OnChangeVisible += ChangeVisibility;
            // Applies the current visibility at once instead of waiting for the next change.
            ChangeVisibility(Layer, _visibilitySwitcher.GetLayerVisibility(Layer));
        }

        private void OnDestroy()
        {
            if (_visibilitySwitcher != null)
            {
                
                _visibilitySwitcher.OnChangeVisible -= ChangeVisibility;
            }
        }

        private void ChangeVisibility(VisibilityLayer layer, bool isVisibile)
        {
            // Events for other layers are ignored, and Blocked freezes the object's active state.
            if (Blocked || _layer != layer)
            {
                return;
            }
            gameObject.SetActive(isVisibile);
        }
    }
}
