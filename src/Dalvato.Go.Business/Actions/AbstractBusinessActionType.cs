using System;

namespace Dalvato.Go.Business.Actions
{
    /// <summary>
    ///     Abstract representation of the various kinds of business actions.
    /// </summary>
    public abstract class AbstractBusinessActionType
    {
        protected AbstractBusinessActionType()
        {
        }

        public abstract EnumeratedActionType ActionType { get; }

        public abstract Guid Id { get; }

        /// <summary>
        /// The fallbacks used by actions that leave ActionDuration or RetryTimeout unset.
        /// </summary>
        internal TimeSpan DefaultActionDuration
        {
            get;
            set;
        }

        internal TimeSpan DefaultRetryTimeout
        {
            get;
            set;
        }

        /// <summary>
        ///     Attempts to create a new specialization of <see cref="AbstractBusinessAction" />
        ///     according to the <see cref="AbstractBusinessActionType" />
        ///     on which this method is called.<br />
        /// </summary>
        /// <param name="serializedSettings">The serialized settings to use.</param>
        /// <returns>
        ///     A new specialization of <see cref="AbstractBusinessAction" />,
        ///     or <c>null</c> if the given <paramref name="serializedSettings" />
        ///     does not meet the implied type's criteria.
        /// </returns>
        /// <exception cref="ArgumentException">Thrown if the implied type does not match.</exception>
        public abstract AbstractBusinessAction Create(string serializedSettings);

        /// <summary>
        /// Accepts any settings unless a type overrides it.
        /// </summary>
        public virtual bool Validate(string serializedSettings)
        {
            return true;
        }
    }
}
