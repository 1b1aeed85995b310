using UnityEngine;

using evtedor.slapi.defTypes;
using Elravan.Configuration;

using Elravan.SharedLogic;


using UnityEngine.UI;
#if UNITY_EDITOR

#endif

namespace MH
{
	public class IngameDebugModel : MonoBehaviour
	{

	}
}
