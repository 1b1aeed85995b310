/*
 * The main menu's news window: it lists no news of its own, but plays the news the game has queued
 * (level-ups and the like) when opened, and otherwise tells that there is nothing new. OK closes it.
 */
using Elravan.Locale;
using Evtedor.Models;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace MH
{
    public class NewsDialog : GuiController
    {
        [Dependency]
        private NewsModel _newsModel;

        [SerializeField]
        private Text _text;

        private void Start()
        {
            ContainerHolder.Container.BuildUp(this);
            bool hasNews = _newsModel != null && !_newsModel.IsEmpty;
            _text.text = Locale.TryGet(hasNews ? "news_new" : "news_empty");
            if (hasNews)
            {
                _newsModel.ShowEvents();
            }
        }

        public void OnOkClick()
        {
            Close();
        }

        public override bool OnAndroidBackButton()
        {
            Close();
            return true;
        }
    }
}
