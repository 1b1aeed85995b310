/*
 * A loading step that shows the news gathered while loading (level ups, deliveries, gifts), if
 * there are any.
 */
using Evtedor.Models;

namespace Elravan.Gui
{
    public class ShowNewsTask : MH.LoadingTask
    {
        public ShowNewsTask()
        {
            ErrorCode = "SHOW_NEWS";
        }

        public override int Weight
        {
            get { return 0; }
        }

        public override void Start()
        {
            var newsModel = MH.ContainerHolder.Container.Resolve<NewsModel>();
            if (newsModel != null && !newsModel.IsEmpty)
            {
                newsModel.ShowEvents();
            }
            Finish();
        }
    }
}
