using System;
using System.Threading;

namespace RalnoVan.Utils
{
    /// <summary>
    /// Raises an event on each of its subscribers in turn.
    /// </summary>
    public static class EventsHelper
    {
        /// <summary>
        /// Calls every subscriber on the calling thread.
        /// </summary>
        public static void Fire<T>(EventHandler<T> handler, object sender, T args) where T : EventArgs
        {
            if (handler == null)
                return;

            foreach (EventHandler<T> subscriber in handler.GetInvocationList())
            {
                subscriber(sender, args);
            }
        }

        /// <summary>
        /// Calls every subscriber on a thread pool thread and returns at once.
        /// </summary>
        public static void FireAsync<T>(EventHandler<T> handler, object sender, T args) where T : EventArgs
        {
            if (handler == null)
                return;

            foreach (EventHandler<T> subscriber in handler.GetInvocationList())
            {
                EventHandler<T> target = subscriber;
                ThreadPool.QueueUserWorkItem(state => target(sender, args));
            }
        }
    }
}
