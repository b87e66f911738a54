/*
 * Thread-safe map from resource coordinates to the value producer for that resource. Every access
 * takes one shared lock on top of the concurrent dictionary. As a result, removing all producers
 * of a device runs as one step that a concurrent get or set cannot interleave with.
 */
using System.Collections.Concurrent;
using System.Linq;
using Dalvato.Go.Business.Data.Living;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Business.Lean
{
    public class LogicalValueProducerRegister
    {
        /// <summary>
        /// Removes every producer whose coordinates belong to the given device. Returns true when
        /// each removal succeeded, which includes the case where the device has no producers.
        /// </summary>
        public bool Remove(DeviceCoordinates coordinates)
        {
            lock (_sync)
            {
                var keys = _register.Keys.Where(k => k.DeviceCoordinates == coordinates).ToList();
                bool result = true;
                foreach (var key in keys)
                {
                    result &= _register.TryRemove(key, out AbstractValueProducer _);
                }

                return result;
            }
        }

        /// <summary>
        /// A missing entry reads as null. Setting a value replaces any existing producer for the
        /// same coordinates, and setting null stores an entry that reads the same as a missing one.
        /// </summary>
        public AbstractValueProducer this[ResourceCoordinates coordinates]
        {
            get
            {
                lock (_sync)
                {
                    return _register.TryGetValue(coordinates, out AbstractValueProducer value) ? value : null;
                }
            }

            set
            {
                lock (_sync)
                {
                    _register.AddOrUpdate(coordinates, value, (_, _) => value);
                }
            }
        }

        private readonly ConcurrentDictionary<ResourceCoordinates, AbstractValueProducer> _register = new ConcurrentDictionary<ResourceCoordinates, AbstractValueProducer>();

        private readonly object _sync = new object();
    }
}
