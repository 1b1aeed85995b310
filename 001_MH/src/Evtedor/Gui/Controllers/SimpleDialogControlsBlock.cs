/*
 * Fills a dialog panel's widgets for one of two layouts: a message with a single OK button, or a
 * message with Yes and No buttons. Either SetBaseData call hides all resource entries, so
 * SetResData has to come after it. SetResData then moves the message from the middle label to the
 * upper one and lays the entries out in a two-column grid, each with a value and an icon looked up
 * in the sprite map by resource key.
 */
using UnityEngine;
using System;
using Elravan.Locale;
using DG.Tweening;
using Evtedor.Gui.Controllers.Elements;
using UnityEngine.UI;
using Evtedor.Models;

namespace Evtedor.Gui.Controllers {
    public class SimpleDialogControlsBlock : MonoBehaviour {
        [SerializeField] public Text _textMiddle;
        [SerializeField] public Text _textUpper;
        [SerializeField] public Button _okButton;
        [SerializeField] public Image _okButtonIcon;
        [SerializeField] public Button _yesButton;
        [SerializeField] public Button _noButton;
        [SerializeField] public ProgressValue[] _resources;
        [SerializeField] private SpritesMap _spritesMap;

        /// <summary>
        /// Top-left slot of the resource grid; _resPosOffset is the step between columns (x) and
        /// rows (y), and both are used by CalcResPos.
        /// </summary>
        [SerializeField] private Vector2 _startResPos = Vector2.zero;
        [SerializeField] private Vector2 _resPosOffset = Vector2.zero;

        public void SetBaseData(string text,string okText) {
            // The text goes into both labels so SetResData can later switch to the upper one
            // without being passed the text again.
            if(_textUpper != null) {
                _textUpper.text = text;
                _textUpper.gameObject.SetActive(false);
            }
            if(_textMiddle != null) {
                _textMiddle.gameObject.SetActive(true);
                _textMiddle.text = text;
            }

            if(_okButton != null) {
                _okButton.gameObject.SetActive(true);
                int num = 0;
                // A purely numeric label, such as a price "250", is shown as is; anything else is
                // treated as a key and looked up through Locale.TryGet.
                if(Int32.TryParse(okText,out num)) {
                    _okButton.GetComponentInChildren<Text>().text = okText;
                } else {
                    _okButton.GetComponentInChildren<Text>().text = Locale.TryGet(okText);
                }
            }
            if(_yesButton != null) {
                _yesButton.gameObject.SetActive(false);
            }
            if(_noButton != null) {
                _noButton.gameObject.SetActive(false);
            }

            // Resource entries are hidden in both layouts; only SetResData shows them.
            foreach(var res in _resources) {
                res.gameObject.SetActive(false);
            }
        }

        public void SetBaseData(string text,string yesText,string noText) {
            if(_textUpper != null) {
                _textUpper.text = text;
                _textUpper.gameObject.SetActive(false);
            }
            if(_textMiddle != null) {
                _textMiddle.gameObject.SetActive(true);
                _textMiddle.text = text;
            }
            if(_yesButton != null) {
                _yesButton.gameObject.SetActive(true);
                _yesButton.GetComponentInChildren<Text>().text = Locale.TryGet(yesText);
            }
            if(_noButton != null) {
                _noButton.gameObject.SetActive(true);
                _noButton.GetComponentInChildren<Text>().text = Locale.TryGet(noText);
            }

            if(_okButton != null) {
                _okButton.gameObject.SetActive(false);
            }

            foreach(var res in _resources) {
                res.gameObject.SetActive(false);
            }
        }

        public void SetResData(PlayerResources resData, string okButtonResource ) {
            // Null data hides every entry and returns before the labels or the OK icon are
            // touched.
            if(resData == null) {
                Debug.LogWarning("SetRes Data should not be called with null argument");
                foreach(var res in _resources) {
                    res.gameObject.SetActive(false);
                }

                return;
            }
            
            foreach(var res in _resources) {
                res.gameObject.SetActive(true);
            }
            _textMiddle.gameObject.SetActive(false);
            _textUpper.gameObject.SetActive(true);
            if(_resources == null) {
                Debug.LogError("Can't set resData! Block has no assigned resData ProgressValue");
                return;
            }
            // Entries beyond the number of ProgressValue slots only produce a warning and are not
            // shown.
            if(resData.Count() > _resources.Length) {
                Debug.LogWarning("Try to show to many resData! Dialog support just : " + _resources.Length + " resData ProgressValue");
            }
            for(int i = 0;i < _resources.Length;++i) {
                var progresValue = _resources[i];
                // Slots past the data count stay hidden, so four slots with two resources show
                // only the first two.
                progresValue.gameObject.SetActive((resData.Count() > i));
                if(!progresValue.gameObject.activeSelf)
                    continue;
                progresValue.SetValue(resData[i].Value);
                progresValue.SetPos(CalcResPos(i,resData.Count(),progresValue.GetSize().x));
                progresValue.SetIcon(_spritesMap.GetSprite(resData[i].Key));
            }
            // The OK button icon gets the sprite for okButtonResource, or no sprite when the map
            // has no such id.
            _okButtonIcon.sprite = _spritesMap.GetSprite(okButtonResource);
        }

        /// <summary>
        /// Places entry curNum in a two-column grid, with each row offset by _resPosOffset.y. A
        /// last entry alone in its row is centred between the two columns. With three entries, 0
        /// goes to _startResPos, 1 to _startResPos.x + _resPosOffset.x, and 2 to _startResPos.x +
        /// _resPosOffset.x / 2 on the second row, because the width terms cancel.
        /// </summary>
        Vector2 CalcResPos(int curNum,int maxCnt,float width) {
            int piecesCount = 2;
            int columnCount = 2;

            Vector2 posFinal = new Vector2();

            posFinal.y = _startResPos.y + Mathf.FloorToInt((float)curNum / columnCount) * _resPosOffset.y;
            if(curNum % piecesCount == 0 && curNum == maxCnt - 1)
                posFinal.x = _startResPos.x + ((_resPosOffset.x * (piecesCount - 1) + width) / 2) - width / 2;
            else
                posFinal.x = _startResPos.x + (curNum - Mathf.FloorToInt((float)curNum / piecesCount) * (piecesCount)) * _resPosOffset.x;
            return posFinal;
        }


        public void SetMiddleText(string text) {
            if(_textMiddle != null)
                _textMiddle.text = text;
        }

    }
}
