/*
 * A loading step that shows the news gathered while loading (level ups, deliveries, gifts), if
 * there are any.
 */
using System;
using Elravan.Common;
using Evtedor.Initialization;
using Evtedor.Models;

namespace Elravan.Gui
{
    public class ShowNewsTask : ITask<ILoadingTask>, ILoadingTask
    {
        public Action<ILoadingTask> Complete { get; set; }
        public Action<ILoadingTask> Error { get; set; }
        public int Priority { get; private set; }

        public int Weight
        {
            get { return 0; }
        }

        public float Progress { get; private set; }

        public string LoadingText
        {
            get { return null; }
        }

        public string ErrorMsg { get; private set; }

        public string ErrorCode
        {
            get { return "SHOW_NEWS"; }
        }

        public void Start()
        {
            var newsModel = MH.ContainerHolder.Container.Resolve<NewsModel>();
            if (newsModel != null && !newsModel.IsEmpty)
            {
                newsModel.ShowEvents();
            }
            Progress = 1f;
            if (Complete != null)
            {
                Complete(this);
            }
        }

        public void Stop()
        {
        }
    }
}
