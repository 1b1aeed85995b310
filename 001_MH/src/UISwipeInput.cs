/*
 * Runs the bound command when a swipe is long enough and points roughly along _swipeDirection.
 */
using MH;
using UiData;
using UnityDI;
using UnityEngine;

/// <summary>
/// binding for taking swipe gesture direction as a command
/// </summary>
public class UISwipeInput : UICommandBinding
{
  [Dependency] private SwipeInput _swipeInput;
  [SerializeField] private Vector2 _swipeDirection = new Vector2(1f, 0f);
  [SerializeField] private float _directionCompareCoeff = 0.5f;
  [SerializeField] private float _minDistance = 10;

	// Use this for initialization
	public override void Start ()
	{
	  base.Start();

	  ContainerHolder.Container.BuildUp(this);

    // Subscribing follows BuildUp because _swipeInput is marked [Dependency] and nothing else in
    // this class assigns it.
    _swipeInput.OnSwipe += OnSwipe;
	}

  private void OnSwipe(SwipeData swipeData)
  {
    // For unit vectors, 0.5 accepts directions within 60 degrees; (0.8,0.6) against (1,0) gives
    // 0.8, which passes.
    if (Vector2.Dot(swipeData.Direction,_swipeDirection) > _directionCompareCoeff &&
        swipeData.Dist > _minDistance)
    {
      if (_command == null)
        return;
      _command.DynamicInvoke();
    }
  }

  private void OnDestroy()
  {
    _swipeInput.OnSwipe -= OnSwipe;
  }
}
