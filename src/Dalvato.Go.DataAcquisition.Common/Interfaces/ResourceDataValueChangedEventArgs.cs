using System;

namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    /// <summary>
    /// Carries the new resource value together with the one it replaced.
    /// </summary>
    public class ResourceDataValueChangedEventArgs : EventArgs
    {
        private IResourceDataValue _resourceDataValue = null;
        /// <summary>
        /// Typed as IReadableDataValue, not IResourceDataValue, so the previous value may be a
        /// plain readable value.
        /// </summary>
        private IReadableDataValue _oldDataValue = null;

        /// <summary>
        /// Initialize the event arguments for a resource value change.
        /// </summary>
        /// <param name="resourceDataValue">The new resource data value.</param>
        /// <param name="oldDataValue">The old data value.</param>
        public ResourceDataValueChangedEventArgs(IResourceDataValue resourceDataValue, IReadableDataValue oldDataValue)
            : base()
        {
            // Assigned through private setters, so after construction handlers can only read both
            // values.
            ResourceDataValue = resourceDataValue;
            OldDataValue = oldDataValue;
        }

        /// <summary>
        /// The new resource value.
        /// </summary>
        public IResourceDataValue ResourceDataValue
        {
            get
            {
                return _resourceDataValue;
            }

            private set
            {
                _resourceDataValue = value;
            }
        }

        /// <summary>
        /// The old resource value.
        /// </summary>
        public IReadableDataValue OldDataValue
        {
            get
            {
                return _oldDataValue;
            }

            private set
            {
                _oldDataValue = value;
            }
        }
    }
}
