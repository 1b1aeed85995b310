/*
 * Queues news events and runs them first-in first-out. ShowEvents drains the queue, and events
 * added while it runs are also executed, since Count is checked on each pass.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Evtedor.Models {
    public class NewsModel : MonoBehaviour {

        private Queue<INewsEvent> _news = new Queue<INewsEvent>();

        public void AddEvent(INewsEvent e) {
            _news.Enqueue(e);
        }

        public void ShowEvents() {
            while (_news.Count > 0) {
                _news.Dequeue().Execute();
            }
        }

        public bool IsEmpty
        {
            get { return _news.Count == 0; }
        }
    }
}
