using UnityEngine;
using Evtedor.Pangea.Common;
using Evtedor.Pangea.GroupTasks;

using evtedor.slapi.defTypes;
using Elravan.Configuration;
using Evtedor.UnityLogic;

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
