using System;
using System.ComponentModel;
using System.Reflection;

namespace ZalroRix.Shared.Core.ComWrapper
{
    /// <summary>
    /// Base of the classes that receive the events of a COM object (ExplorerEventSink). A sink names
    /// the key of each event in a static field "&lt;event name&gt;Event"; COMWrapper adds the handlers of the
    /// wrapped interface's events under these keys, and the sink's COM methods raise them.
    /// </summary>
    public abstract class ComEventSink
    {
        private readonly EventHandlerList handlers = new EventHandlerList();

        /// <summary>
        /// The wrapper (interface proxy) whose events this sink raises.
        /// </summary>
        public object Sender { get; internal set; }

        internal int HandlerCount { get; private set; }

        internal void AddHandler(string eventName, Delegate handler)
        {
            handlers.AddHandler(GetKey(eventName), handler);
            HandlerCount++;
        }

        internal void RemoveHandler(string eventName, Delegate handler)
        {
            handlers.RemoveHandler(GetKey(eventName), handler);
            HandlerCount--;
        }

        protected void RaiseEvent(object key)
        {
            RaiseEvent(key, Sender, EventArgs.Empty);
        }

        protected void RaiseEvent(object key, object sender, EventArgs e)
        {
            Delegate handler = handlers[key];
            if (handler != null)
                handler.DynamicInvoke(sender, e);
        }

        private object GetKey(string eventName)
        {
            FieldInfo field = GetType().GetField(eventName + "Event", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            if (field == null)
                throw new ArgumentException(string.Format("{0} has no event {1}.", GetType().Name, eventName), "eventName");
            return field.GetValue(null);
        }
    }
}
