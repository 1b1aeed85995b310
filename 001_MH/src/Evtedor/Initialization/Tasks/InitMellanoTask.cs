/*
 * Sets up the analytics client with the FPS meter and device info, starts it without a user id,
 * and sends one session-start event when it reports ready. Complete is raised right after the init
 * call, without waiting for InitDone.
 */
using System;

using Elravan.Common;

using Evtedor.Configuration;
using Evtedor.Mellano;
using Evtedor.Mellano.Events;
using Evtedor.Utils;

namespace Evtedor.Initialization.Tasks
{
    public class InitMellanoTask : ITask<ILoadingTask>, ILoadingTask
    {
        private readonly FpsMeter _fpsMeter;
        private readonly InitPluginsTask _initPluginsTask;
        
        public InitMellanoTask(FpsMeter fpsMeter, InitPluginsTask initPluginsTask)
        {
            _initPluginsTask = initPluginsTask;
            _fpsMeter = fpsMeter;
        }

        #region ITask Members

        public Action<ILoadingTask> Complete { get; set; }

        public Action<ILoadingTask> Error { get; set; }

        #endregion
        
        public int Priority { get; private set; }
        
        public int Weight { get { return 0; } }
        
        public string ErrorMsg { get; private set; }

        public string ErrorCode { get; private set; }

        public float Progress { get; private set; }

        public string LoadingText { get; private set; }

        public void Start()
        {
            MellanoStats.Setup(_fpsMeter, _initPluginsTask == null ? null : _initPluginsTask.DeviceInfo);
            // Subscribed before the init call, so the handler is in place even if InitDone fires
            // during that call.
            MellanoStats.InitDone += SendMellanoInitEvent;
            MellanoStats.InitWithUserId(null);
            
            if(Complete != null)
            {
                Complete(this);
            }
        }

        private void SendMellanoInitEvent()
        {
            // Unsubscribes itself so a later InitDone does not send a second session event.
            MellanoStats.InitDone -= SendMellanoInitEvent;
            TrackEventRequest request;
            // First sessions get a distinct event type; both event types carry the client version.
            if (MellanoStats.IsFirstSession)
            {
                request = MellanoStats.CreateEvent<SessionFirstInitEvent>(true);
            }
            else
            {
                request = MellanoStats.CreateEvent<SessionInitEvent>(true);
            }
            request.ClientVersion = Config.Instance.Version;
            MellanoStats.SendEvent(request);
        }

        public void Stop()
        {
            // Removes the handler if Stop comes before InitDone, so no session event is sent
            // afterwards.
            MellanoStats.InitDone -= SendMellanoInitEvent;
        }
    }
}
