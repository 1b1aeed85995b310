/*
 * Opens and closes screens under a root transform and keeps the stack of open ones, newest last.
 * Show makes a new screen through the factory given to Init; before Init, or for a type the
 * factory doesn't know, the screen is a new GameObject with just that controller. A Window screen
 * first closes the open Window screen. The newest manager is Current, the one the back button
 * goes to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Elravan.Gui
{
    public class GuiManagerBase
    {
        protected readonly Transform _root;
        protected readonly List<GuiStackItem> _guiStack = new List<GuiStackItem>();
        private IGuiFactory _factory;

        public GuiManagerBase(Transform root)
        {
            _root = root;
            Current = this;
        }

        public static GuiManagerBase Current { get; private set; }

        public void Init(IGuiFactory factory)
        {
            _factory = factory;
        }

        public virtual GuiControllerBase Show(Type guiType, DisplayMode mode = DisplayMode.Dialog)
        {
            return Open(guiType, mode);
        }

        /// <summary>
        /// Both Show forms open through here, so a subclass overriding both handles each screen once.
        /// </summary>
        private GuiControllerBase Open(Type guiType, DisplayMode mode)
        {
            // A Window screen takes the place of the open one, which Back reopens from history.
            if (mode == DisplayMode.Window)
            {
                foreach (var item in _guiStack.Where(i => i.Mode == DisplayMode.Window).ToArray())
                {
                    Close(item.Controller);
                }
            }
            var controller = _factory != null ? _factory.Create(guiType) : null;
            if (controller == null)
            {
                var go = new GameObject(guiType.Name);
                if (go.GetComponent<RectTransform>() == null)
                {
                    go.AddComponent<RectTransform>();
                }
                controller = (GuiControllerBase)go.AddComponent(guiType);
            }
            if (_root != null)
            {
                controller.transform.SetParent(_root, false);
            }
            controller.gameObject.SetActive(true);
            controller.Manager = this;
            controller.Mode = mode;
            _guiStack.Add(new GuiStackItem(controller, mode));
            SetEnvironment(controller);
            return controller;
        }

        public virtual T Show<T>(DisplayMode mode = DisplayMode.Dialog) where T : GuiControllerBase
        {
            return (T)Open(typeof(T), mode);
        }

        /// <summary>
        /// The newest open screen of the type, or null.
        /// </summary>
        public T TryGet<T>() where T : GuiControllerBase
        {
            for (int i = _guiStack.Count - 1; i >= 0; i--)
            {
                var controller = _guiStack[i].Controller as T;
                if (controller != null)
                {
                    return controller;
                }
            }
            return null;
        }

        public virtual void Close(GuiControllerBase controller)
        {
            if (controller == null)
            {
                return;
            }
            int index = _guiStack.FindLastIndex(item => item.Controller == controller);
            if (index < 0)
            {
                return;
            }
            _guiStack.RemoveAt(index);
            controller.Manager = null;
            UnityEngine.Object.Destroy(controller.gameObject);
        }

        public virtual void CloseAll()
        {
            foreach (var item in _guiStack.ToArray())
            {
                Close(item.Controller);
            }
        }

        /// <summary>
        /// Offers the back button to the open screens from the newest; true when one took it.
        /// </summary>
        public bool ProcessBackButton()
        {
            foreach (var item in Enumerable.Reverse(_guiStack.ToArray()))
            {
                if (item.Controller != null && item.Controller.OnAndroidBackButton())
                {
                    return true;
                }
            }
            return false;
        }

        protected virtual void SetEnvironment(GuiControllerBase controller)
        {
        }
    }
}
