/*
 * Gathers the weapon screen's scene references in one component: the card list, the stat list, the
 * buy, offer, equip and delivery panels, and the name, class and help texts. Other code reaches
 * these panels through it. Initialize must run before the panels it prepares are used.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MH.WeaponPanel
{
	[RequireComponent(typeof(WeaponViewerControls))]
	public class WeaponPanelCommon : MonoBehaviour
	{
		[SerializeField]
		public WeaponPanelList weaponList;

		[SerializeField]
		public BuyPanel buyPanel;

		[SerializeField]
		public OfferPanel offerPanel;
		
		[SerializeField]
		public EquipPanel equipPanel;
	
		[SerializeField]
		public DeliveryPanel deliveryPanel;
		
		[SerializeField]
		public DeliveryTimerPanel deliveryTimerPanel;
		
		[SerializeField]
		public WeaponPanelInfoList weaponParamsList;

		[SerializeField]
		public Text weaponNameText;

		[SerializeField]
		public Text weaponClassText;

		[SerializeField]
		public Text weaponHelpText;

		[SerializeField]
		public Transform infoPanel;

		[SerializeField]
		public Transform actionPanel;

		[SerializeField]
		public GameObject loadingImage;

		[SerializeField]
		public RawImage weaponImage;

		[SerializeField]
		public GameObject inStorePanel;

		public void Initialize(bool interactiveViewControls)
		{
			// RequireComponent on the class guarantees that this lookup finds the viewer controls.
			GetComponent<WeaponViewerControls>().Initialize(interactiveViewControls);
			deliveryPanel.Init();
			deliveryTimerPanel.Init();
		}
	}
}
