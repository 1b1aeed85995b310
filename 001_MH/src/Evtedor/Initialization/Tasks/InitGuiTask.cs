/*
 * Initialises the GUI manager with a game GUI factory built from a basic resource system and a GUI
 * map, then reports Complete synchronously. The manager instance comes from the caller and is
 * exposed as GuiManager.
 */
using System;

using MH;

using Elravan.Common;

using Evtedor.Gui;

namespace Evtedor.Initialization.Tasks
{
    public class InitGuiTask : ITask<ILoadingTask>, ILoadingTask
    {
        public Action<ILoadingTask> Complete { get; set; }

        public Action<ILoadingTask> Error { get; set; }
        
        public int Priority { get; private set; }

        public int Weight { get { return 2; } }
        
        public float Progress { get { return -1; } }
        
        public string LoadingText { get { return null; } }

        public string ErrorMsg { get; private set; }

        public string ErrorCode { get { return "IGT"; } }

        public GuiManager GuiManager { get; private set; }

        public InitGuiTask(GuiManager guiManager
            , InitDataCenterTask dataTask
            , InitSharedLogicTask logicTask
            , InitPaymentsTask paymentsTask
            , InitPlayerInfoTask playerInfoTask
            , AuthTask authTask
            , InitPluginsTask pluginsTask)
        {
            // Set in the constructor rather than in Start, so the property is readable before the
            // task runs.
            GuiManager = guiManager;
        }

        public void Start()
        {
            // A fresh factory, resource system and map are created on each Start.
            GuiManager.Init(new GameGuiFactory(new BasicResourceSystem(), new GuiMap()));
            
            if(Complete != null)
            {
                Complete(this);
            }
        }

        public void Stop()
        {
        }
    }
}
