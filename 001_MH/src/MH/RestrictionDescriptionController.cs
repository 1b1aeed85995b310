/*
 * Fills the shared description panel from one restriction item: a colour set by its level, a
 * caption, the restriction text and the action button's label.
 */
using MH.WeaponSystem;
using Elravan.Locale;
using evtedor.slapi;
using evtedor.slapi.defTypes;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace MH
{
    public class RestrictionDescriptionController : MonoBehaviour
    {
        [SerializeField]
        private Text _captionText;

        [SerializeField]
        private Text _hardCaptionText;

        [SerializeField]
        private Text _restrictionText;

        [SerializeField]
        private Image _backgroundIcon;

        [SerializeField]
        private Image _buttonBack;

        [SerializeField]
        private Text _btnText;

        [Dependency]
        private DefData _defData;

        /// <summary>
        /// Copy of the last item's level.
        /// </summary>
        public int level;

        // Use this for initialization
        void Start()
        {
            ContainerHolder.Container.BuildUp(this);
        }

        public void UpdateContent(MissionRestricionController _item, bool showImproveButton = true)
        {
            level = _item.Level;
            // Level 2 is green, 1 is orange (1, 0.65, 0) and 0 is red; the button, the caption and
            // the hard caption take the same colour.
            _backgroundIcon.color = _item.Level == 2 ? Color.green : (_item.Level == 1 ? new Color(1, 0.65f, 0) : Color.red );
            _buttonBack.color = _backgroundIcon.color;
            _captionText.color = _backgroundIcon.color;
            // Level 0 swaps the normal caption for the hard one.
            _captionText.gameObject.SetActive(_item.Level != 0);
            _hardCaptionText.gameObject.SetActive(_item.Level == 0);
            _hardCaptionText.color = _backgroundIcon.color;

            _restrictionText.text = _item.RestrictionText;


            // The action button is hidden for level 2, and also whenever the caller passes
            // showImproveButton as false.
            _buttonBack.GetComponent<Button>().gameObject.SetActive(_item.Level != 2 && showImproveButton);
            _btnText.text = _item.ActionText;
        }
    }
}
