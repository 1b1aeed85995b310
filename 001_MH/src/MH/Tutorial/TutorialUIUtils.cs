/*
 * What tutorial steps do to the UI. UI parts are named by tag (HideOtherUI, HideUI, Enable,
 * Disable, Select, ShowMask) or by object name (SelectGO..., hints). It hides or disables them and
 * remembers what it changed, so that ShowAllUI, Enable, UnselectAll, HideMask and Clear put each
 * back. The tutorial's own overlay (TutorialUI on the canvas, from its layout, holding the mask
 * and the hint view) can be switched off while other dialogs are up. A hint is a copy of the hint
 * view, named as the hint, showing its localized message by its target.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Locale;
using evtedor.slapi.defTypes;
using UnityEngine;
using UnityEngine.UI;

namespace MH.Tutorial
{
    public static class TutorialUIUtils
    {
        public const string TutorialUIName = "TutorialUI";
        public const string MaskName = "TutorialMask";
        public const string HintName = "Hint";

        private static GameObject _tutorialUI;

        private static readonly HashSet<GameObject> _hidden = new HashSet<GameObject>();
        private static readonly HashSet<Selectable> _disabled = new HashSet<Selectable>();
        private static readonly HashSet<GameObject> _selected = new HashSet<GameObject>();
        private static readonly HashSet<GameObject> _hints = new HashSet<GameObject>();
        private static string[] _maskTargets = new string[0];
        private static bool _maskTapEnabled = true;
        private static bool _tutorialUIEnabled = true;

        private static IEnumerable<GameObject> ByTags(IEnumerable<string> tags)
        {
            return tags == null ? Enumerable.Empty<GameObject>() : tags.SelectMany(t => GameObject.FindGameObjectsWithTag(t));
        }

        private static IEnumerable<GameObject> ByNames(IEnumerable<string> names)
        {
            return names == null ? Enumerable.Empty<GameObject>() : names.Select(n => GameObject.Find(n)).Where(g => g != null);
        }

        /// <summary>
        /// Puts the tutorial's overlay on the canvas, unless a former run left it there.
        /// </summary>
        public static void Init()
        {
            if (_tutorialUI == null)
            {
                _tutorialUI = (GameObject)Object.Instantiate(Resources.Load<GameObject>("Gui/" + TutorialUIName), GameObject.Find("Canvas").transform, false);
                _tutorialUI.name = TutorialUIName;
            }
            _tutorialUI.SetActive(_tutorialUIEnabled);
        }

        /// <summary>
        /// A part of the overlay, found also while it is inactive; null with no overlay.
        /// </summary>
        private static GameObject Part(string name)
        {
            var part = _tutorialUI == null ? null : _tutorialUI.transform.Find(name);
            return part == null ? null : part.gameObject;
        }

        public static void Clear()
        {
            ShowAllUI();
            Enable(null);
            UnselectAll();
            HideMask();
            HideAllHints();
            EnableMaskTap();
        }

        /// <summary>
        /// Hides every canvas child that neither carries one of the tags nor holds something that
        /// does.
        /// </summary>
        public static void HideOtherUI(string[] tags)
        {
            var keep = new HashSet<GameObject>(ByTags(tags));
            foreach (var canvas in Object.FindObjectsOfType<Canvas>())
            {
                foreach (Transform child in canvas.transform)
                {
                    var go = child.gameObject;
                    if (go.activeSelf && go.name != TutorialUIName && !keep.Any(k => k.transform.IsChildOf(child)))
                    {
                        go.SetActive(false);
                        _hidden.Add(go);
                    }
                }
            }
        }

        public static void HideUI(string[] tags)
        {
            foreach (var go in ByTags(tags).ToList())
            {
                go.SetActive(false);
                _hidden.Add(go);
            }
        }

        public static void ShowAllUI()
        {
            foreach (var go in _hidden.Where(g => g != null))
            {
                go.SetActive(true);
            }
            _hidden.Clear();
        }

        /// <summary>
        /// Makes the tagged buttons work again; with no tags, every button disabled here.
        /// </summary>
        public static void Enable(string[] tags)
        {
            var targets = tags == null ? _disabled.ToList() : ByTags(tags).SelectMany(g => g.GetComponentsInChildren<Selectable>()).ToList();
            foreach (var selectable in targets.Where(s => s != null))
            {
                selectable.interactable = true;
                _disabled.Remove(selectable);
            }
        }

        public static void Disable(string[] tags)
        {
            foreach (var selectable in ByTags(tags).SelectMany(g => g.GetComponentsInChildren<Selectable>()))
            {
                selectable.interactable = false;
                _disabled.Add(selectable);
            }
        }

        public static void EnableTutorialUI()
        {
            SetTutorialUI(true);
        }

        public static void DisableTutorialUI()
        {
            SetTutorialUI(false);
        }

        private static void SetTutorialUI(bool enabled)
        {
            _tutorialUIEnabled = enabled;
            if (_tutorialUI != null)
            {
                _tutorialUI.SetActive(enabled);
            }
        }

        /// <summary>
        /// Covers the screen with the tutorial mask, leaving the tagged objects reachable; the
        /// mask's image shows only when asked.
        /// </summary>
        public static void ShowMask(string[] tags, bool showImage)
        {
            _maskTargets = tags ?? new string[0];
            var mask = Part(MaskName);
            if (mask != null)
            {
                mask.SetActive(true);
                var image = mask.GetComponent<Image>();
                if (image != null)
                {
                    image.enabled = showImage;
                }
            }
        }

        public static void HideMask()
        {
            _maskTargets = new string[0];
            var mask = Part(MaskName);
            if (mask != null)
            {
                mask.SetActive(false);
            }
        }

        public static void EnableMaskTap()
        {
            _maskTapEnabled = true;
        }

        public static void DisableMaskTap()
        {
            _maskTapEnabled = false;
        }

        public static void Select(string[] tags)
        {
            foreach (var go in ByTags(tags))
            {
                _selected.Add(go);
            }
        }

        public static void UnselectAll()
        {
            _selected.Clear();
        }

        public static void SelectGO(string[] names)
        {
            foreach (var go in ByNames(names))
            {
                _selected.Add(go);
            }
        }

        public static void UnselectGO(string[] names)
        {
            foreach (var go in ByNames(names).ToList())
            {
                _selected.Remove(go);
            }
        }

        public static void SelectGOByNamae(string[] names)
        {
            SelectGO(names);
        }

        public static void UnselectGOByName(string[] names)
        {
            UnselectGO(names);
        }

        /// <summary>
        /// Shows the hint's message in a copy of the hint view that keeps to its target with its
        /// offset; with no target on screen, nothing.
        /// </summary>
        public static void ShowHint(string hint, HintDef def)
        {
            HideHint(hint);
            var view = Part(HintName);
            var target = GameObject.Find(def.target);
            if (view != null && target != null)
            {
                var go = (GameObject)Object.Instantiate(view, _tutorialUI.transform, false);
                go.name = hint;
                var marker = go.GetComponent<Marker>();
                marker.Target = target.transform;
                marker.Offset = new Vector3(def.offsetX, def.offsetY, 0);
                go.GetComponentInChildren<Text>(true).text = Locale.TryGet(def.message);
                go.SetActive(true);
                _hints.Add(go);
            }
        }

        public static void HideHint(string hint)
        {
            foreach (var go in _hints.Where(h => h != null && h.name == hint).ToList())
            {
                Object.Destroy(go);
                _hints.Remove(go);
            }
        }

        public static void HideAllHints()
        {
            foreach (var go in _hints.Where(h => h != null))
            {
                Object.Destroy(go);
            }
            _hints.Clear();
        }
    }
}
