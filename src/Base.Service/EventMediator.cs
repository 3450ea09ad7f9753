using System;

namespace Melbelor.ZAF.Base.Service
{
    /// <summary>
    /// Hands application events, with an optional hint, on to the registered listeners.
    /// </summary>
    public static class EventMediator
    {
        /// <summary>
        /// The event is static, so subscribers stay referenced until they unsubscribe.
        /// </summary>
        public static event Action<ApplicationEvent, Object> EventSent;

        public static void Send(ApplicationEvent eEvent)
        {
            Send(eEvent, null);
        }

        public static void Send(ApplicationEvent eEvent, Object objHint)
        {
            // Nothing happens without listeners, and a listener's exception reaches the sender.
            EventSent?.Invoke(eEvent, objHint);
        }
    }
}
