/*
 * An organ's renderer that is seen only through elf vision: it follows ElfVisionCamera.State while
 * enabled, and is hidden when disabled (a dead monster's organs stay hidden).
 */
using UnityEngine;

namespace MH
{
    public class OrganElfVisionVisibility : MonoBehaviour
    {
        private ElfVisionCamera _elfVisionCamera;
        private Renderer _renderer;

        private void Awake()
        {
            _renderer = GetComponent<Renderer>();
        }

        private void OnEnable()
        {
            _elfVisionCamera = ContainerHolder.Container.Resolve<ElfVisionCamera>();
            if (_elfVisionCamera != null)
            {
                _elfVisionCamera.OnToggle += OnToggle;
            }
            OnToggle(_elfVisionCamera != null && _elfVisionCamera.State);
        }

        private void OnDisable()
        {
            if (_elfVisionCamera != null)
            {
                _elfVisionCamera.OnToggle -= OnToggle;
            }
            OnToggle(false);
        }

        private void OnToggle(bool state)
        {
            if (_renderer != null)
            {
                _renderer.enabled = state;
            }
        }
    }
}
