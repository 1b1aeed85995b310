namespace UiData
{
	using UnityEngine;

	/// <summary>
	/// Marker component for the quick start setup.
	/// </summary>
	public class QuickStartFinalizer : MonoBehaviour
	{
	}
}
