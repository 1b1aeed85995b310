/*
 * Hides the scrollbar when its handle size is within EPSILON of 1. The check runs on resize and
 * the result is applied in Update.
 */
namespace UnityEngine.UI
{
	public class ScrollbarEnabler : MonoBehaviour {
		[SerializeField]
		Scrollbar scrollbar;
		
		bool enableScrollbar;

		float EPSILON = 0.0001f;
		
		void Update() 
		{
			if(enableScrollbar != scrollbar.gameObject.activeSelf)
			{
				scrollbar.gameObject.SetActive(enableScrollbar);
			}
		}

		void OnRectTransformDimensionsChange()
		{
			enableScrollbar = Mathf.Abs(1f-scrollbar.size) > EPSILON;
		}
	}
}
