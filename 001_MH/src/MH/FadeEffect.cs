/*
 * Draws a full-screen black overlay through immediate-mode GUI, at the inherited FadeValue as
 * alpha. The object survives scene loads. Nothing is drawn at zero or below.
 */
using UnityEngine;

namespace MH
{
    public class FadeEffect : BaseFadeSprite
    {
        [SerializeField]
        private Texture2D _fadeTexture;

        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }
        
        private void OnGUI()
        {
            if (FadeValue <= 0.0f) return;

            UnityEngine.GUI.color = new Color(0.0f, 0.0f, 0.0f, FadeValue);
            UnityEngine.GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), _fadeTexture);
        }
    }
}
