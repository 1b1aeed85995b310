/*
 * Keeps a bracket frame around a skinned mesh on screen and makes it pulse. The camera stack is
 * injected in Start. Each Update first fits the child bracket images to the frame size left by the
 * previous frame. It then projects the centre and the max corner of the mesh bounds through the
 * stack's top camera into canvas units, places the frame at that centre, and sizes it from the
 * centre-to-corner distance plus padding and a sine pulse. The root canvas is looked up again
 * whenever it is missing.
 */
using UnityEngine;
using UnityEngine.UI;
using MH;
using UnityDI;
using Elravan.Resources;

[ExecuteInEditMode]
public class Brackets : MonoBehaviour
{
    [Dependency]
    private CameraStack _cameraStack;
    
	public SkinnedMeshRenderer _meshRenderer;
    private Canvas _rootCanvas;
        
    private float _pulsationTime = 0f;
    public float pulsationSizeOffset = 0.5f;
    public float pulsationSpeed = 1f;

    void Start()
    {
        ContainerHolder.Container.BuildUp(this);
        _rootCanvas = GetComponentInParent<Canvas>();
    }

	void Update()
    {
        AdjustBracketScale();
        if (_rootCanvas == null)
        {
            _rootCanvas = GetComponentInParent<Canvas>();
        }

        if (_meshRenderer == null) return;

        float rootCanvasScale = _rootCanvas.transform.localScale.x;
        // Viewport coordinates run from 0 to 1 across the camera, so scaling by the canvas rect
        // size and the canvas scale gives a canvas position: viewport x 0.5 on an 800-wide canvas
        // at scale 1 lands at x 400.
        var worldCenterPositionToViewportSpace = _cameraStack.TopCamera.WorldToViewportPoint(_meshRenderer.bounds.center);
        transform.position = new Vector3(
            worldCenterPositionToViewportSpace.x * _rootCanvas.GetComponent<RectTransform>().rect.width * rootCanvasScale, 
            worldCenterPositionToViewportSpace.y * _rootCanvas.GetComponent<RectTransform>().rect.height * rootCanvasScale, 
            0);

        var worldMaxPositionToViewportSpace = _cameraStack.TopCamera.WorldToViewportPoint(_meshRenderer.bounds.max);
        var position1 = new Vector3(worldMaxPositionToViewportSpace.x * _rootCanvas.GetComponent<RectTransform>().rect.width * rootCanvasScale,
            worldMaxPositionToViewportSpace.y * _rootCanvas.GetComponent<RectTransform>().rect.height * rootCanvasScale, 0);
        // Centre to max corner is half the projected box, which is why the size below is doubled.
        var delta = position1 - transform.position;
        _pulsationTime += Time.deltaTime * pulsationSpeed;
        // The sine swings the padding between -pulsationSizeOffset and +pulsationSizeOffset, at a
        // rate set by pulsationSpeed.
        float pulsationOffset = Mathf.Sin(_pulsationTime) * pulsationSizeOffset;
        
        // With delta (100, -60) and a pulse of 0, the size is ((100+25)*2, (60+25)*2) = (250,
        // 170).
        transform.GetComponent<RectTransform>().sizeDelta = new Vector2(
            Mathf.Abs(delta.x) + 25 + pulsationOffset, 
            Mathf.Abs(delta.y) + 25 + pulsationOffset) * 2;
    }
    
    /// <summary>
    /// Reads the native width of the first child image by resetting it to native size. Only when
    /// the frame's smaller side is above zero and under three native widths does every child image
    /// become a square a third of that side: a side of 90 against a native width of 40 gives 30x30
    /// images.
    /// </summary>
    private void AdjustBracketScale()
    {
        var bracketScale = GetComponent<RectTransform>();
        var currentBracketSize = Mathf.Min(bracketScale.GetWidth(), bracketScale.GetHeight());
        var brackets = GetComponentInChildren<Image>();
        
        brackets.SetNativeSize();
        var bracketsNativeSize = brackets.GetComponent<RectTransform>().GetWidth();
        if (currentBracketSize > 0.0f && currentBracketSize < bracketsNativeSize * 3)
        {
            foreach (var bracketImage in GetComponentsInChildren<Image>())
            {
                bracketImage.GetComponent<RectTransform>().sizeDelta = new Vector2(currentBracketSize / 3.0f, currentBracketSize / 3.0f);
            }
        }
    }
}
