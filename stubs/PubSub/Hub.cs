// Stand-in for the PubSub package's Hub: delivers each published value to the handlers subscribed to its type.
using System;
using System.Collections.Generic;
using System.Linq;

namespace PubSub
{
    public class Hub
    {
        public static Hub Default { get; } = new Hub();

        private readonly List<(Type Type, Delegate Handler, Action<object> Call)> _handlers = new List<(Type, Delegate, Action<object>)>();

        public void Subscribe<T>(Action<T> handler)
        {
            lock (_handlers) _handlers.Add((typeof(T), handler, o => handler((T)o)));
        }

        public void Unsubscribe<T>(Action<T> handler)
        {
            lock (_handlers) _handlers.RemoveAll(h => h.Handler.Equals(handler));
        }

        /// <summary>Removes every handler whose target is the subscriber.</summary>
        public void Unsubscribe(object subscriber)
        {
            lock (_handlers) _handlers.RemoveAll(h => ReferenceEquals(h.Handler.Target, subscriber));
        }

        public void Publish<T>(T data)
        {
            var type = data?.GetType() ?? typeof(T);
            List<Action<object>> targets;
            lock (_handlers) targets = _handlers.Where(h => h.Type.IsAssignableFrom(type)).Select(h => h.Call).ToList();
            foreach (var handler in targets)
                handler(data);
        }
    }
}
