/*
 * Holds one value of type T behind a read-write property, with the backing field hidden from the
 * debugger's variable views.
 */
using System.Diagnostics;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Common
{
    public class PropertyCarrier<T>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private T _AsProperty;
        public T AsProperty
        {
            get
            {
                return _AsProperty;
            }
            set
            {
                _AsProperty = value;
            }
        }
    }
}
