/*
 * Thread-safe store of the latest acquired value per resource coordinate, backed by a concurrent
 * dictionary. Reads of unknown coordinates give null rather than throwing, writes replace any
 * earlier value, and all values of one device can be dropped together.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.BusinessObjects.Ids;

namespace Dalvato.Go.Business.Lean
{
    public class ValueRuntimeRegister
    {
        readonly ConcurrentDictionary<ResourceCoordinates, AcquiredValue> _register = new ConcurrentDictionary<ResourceCoordinates, AcquiredValue>();


        public AcquiredValue this[ResourceCoordinates coordinates]
        {
            get
            {
                return _register.TryGetValue(coordinates, out var value)
                           ? value
                           : null;
            }

            set { _register.AddOrUpdate(coordinates, value, (k, v) => value); }
        }

        public Dictionary<ResourceCoordinates, AcquiredValue> GetValues(IEnumerable<ResourceCoordinates> set)
        {
            var retval = new Dictionary<ResourceCoordinates, AcquiredValue>();

            foreach (var coordinate in set)
            {
                // Missing coordinates are included with a null value; a coordinate repeated in the
                // input makes Dictionary.Add throw.
                retval.Add(coordinate, this[coordinate]);
            }

            return retval;
        }

        public bool RemoveValues(DeviceCoordinates coordinates)
        {
            var keysToRemove = _register.Keys.Where(k => k.DeviceCoordinates == coordinates).ToList();
            var retval = true;
            foreach (var key in keysToRemove)
            {
                // The result turns false if another caller removed a key between listing and
                // removal.
                retval &= _register.TryRemove(key, out var value);
            }

            return retval;
        }
    }
}
