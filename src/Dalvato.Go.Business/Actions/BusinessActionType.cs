namespace Dalvato.Go.Business.Actions
{
    using System.ComponentModel;
    using Dalvato.Go.Common.Interfaces;

    /// <summary>
    /// Represents the type of a business action, which holds a set of characteristics such as: its name, its Guid,
    /// the market number it belongs to, etc. You'll be asked to implement those details by subclassing it.
    /// </summary>
    public abstract class BusinessActionType<TSetting, ExecutionData> : AbstractBusinessActionType
        where TSetting : class, INotifyPropertyChanged, IConcurring<TSetting>
    {
        #region Private methods

        /// <summary>
        /// It must accept what SerializeSettings produces, because the two calls make a round trip.
        /// </summary>
        internal abstract TSetting DeserializeSettings(string serializedSettings);

        internal abstract string SerializeSettings(TSetting settings);

        /// <summary>
        /// Instantiate a new <see cref="BusinessAction{TSetting, ExecutionData}"/>.
        /// </summary>
        protected abstract BusinessAction<TSetting, ExecutionData> Create();

        #endregion

        /// <summary>
        /// Initializes a new instance of the BusinessActionType class.
        /// </summary>
        protected BusinessActionType()
        {
        }

        public override AbstractBusinessAction Create(string serializedSettings)
        {
            var action = Create();
            // Settings are set through the setter, so the new action tracks their changes from the
            // start.
            action.Settings = DeserializeSettings(serializedSettings);
            return action;
        }
    }
}
