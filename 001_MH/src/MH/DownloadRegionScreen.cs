/*
 * Downloads a region's bundle and shows how far it got; when the bundle has loaded it hands the
 * bundle's name to the caller, who closes the screen.
 */
using System;
using Elravan.Resources;
using Evtedor.SharedLogic;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace MH
{
    public class DownloadRegionScreen : GuiController
    {
        [Dependency]
        private ISharedLogic _sharedLogic;

        [SerializeField]
        private Slider _progress;

        public void Init(string regionId, Action<string> onComplete)
        {
            ContainerHolder.Container.BuildUp(this);
            var bundleName = _sharedLogic.Defs.regions[regionId].bundleName;
            _progress.value = 0;
            ResourceStorage.Instance.LoadBundle(bundleName, onComplete, (name, progress) => { _progress.value = progress; });
        }

        public override bool OnAndroidBackButton()
        {
            return true;
        }
    }
}
