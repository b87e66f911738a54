using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Routing.Common
{
    /// <summary>
    /// A router's own trace: the last lines of its exchanges, numbered and timed, each also sent to
    /// the program's tracer under the routers scope.
    /// </summary>
    public class RouterTracer
    {
        public RouterTracer(int size)
        {
            _size = size;
        }

        public void Enqueue(string description)
        {
            lock (_items)
            {
                _items.Enqueue(new RouterTracerItem(++_lastId, DateTime.Now, description));
                while (_items.Count > _size)
                    _items.Dequeue();
            }
            Tracer.Trace(TraceLevel.Debug.Scope(TraceScopes.Routers), description);
        }

        /// <summary>The kept lines, oldest first, with id and hour.</summary>
        public override string ToString()
        {
            lock (_items)
                return string.Join(Environment.NewLine, _items.Select(i => i.ToString(true, true)));
        }

        private readonly Queue<RouterTracerItem> _items = new Queue<RouterTracerItem>();
        private readonly int _size;
        private int _lastId;
    }
}
