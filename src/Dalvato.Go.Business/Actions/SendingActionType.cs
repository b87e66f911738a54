using System;
using Dalvato.Go.Business.Templates;
using Dalvato.Go.BusinessObjects.Recipients;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Routing.Common;
using Dalvato.Go.Trace;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Business.Actions
{
    /// <summary>
    ///   Represents a <see cref="BusinessActionType{T,U}"/> bound to a <see cref="Router"/>.
    /// </summary>
    public sealed class SendingActionType : BusinessActionType<SendingSettings, Message>
    {
        /// <summary>
        ///   Mapping between a route type and its action type.
        /// </summary>
        private static readonly Map<EnumeratedRouteType, EnumeratedActionType> Mapping =
            new Map<EnumeratedRouteType, EnumeratedActionType>(
                EnumeratedActionType.Undefined,
                EnumeratedRouteType.Email, EnumeratedActionType.Email,
                EnumeratedRouteType.SmsViaModem, EnumeratedActionType.SmsViaModem,
                EnumeratedRouteType.Twin, EnumeratedActionType.Twin,
                EnumeratedRouteType.PhoneCall, EnumeratedActionType.PhoneCall
            );


        #region Properties

        /// <inheritdoc/>
        public override EnumeratedActionType ActionType => Mapping[Router.RouteType];

        /// <summary>
        ///   The template on which to retrieve subject and body of email and sms
        ///   if the linked action is effectively an Alarm action.
        /// </summary>
        internal AlarmMessageTemplate AlarmTemplate { get; set; }

        /// <summary>
        /// Unlisted route types map to Undefined in ActionType.
        /// </summary>
        public EnumeratedRouteType EnumeratedValue => Router.RouteType;

        /// <inheritdoc/>
        public override Guid Id => Router.Id;

        /// <summary>
        ///   The router targeted by this action type.
        /// </summary>
        public Router Router { get; }

        #endregion


        #region Behaviors

        /// <summary>
        ///   Initializes a new <see cref="SendingActionType"/>.
        /// </summary>
        /// <param name="router">The router to use.</param>
        internal SendingActionType(Router router)
        {
            Router = router;
        }

        /// <summary>
        /// Router stays null with this constructor, and ActionType, Id, EnumeratedValue and
        /// Validate all read it.
        /// </summary>
        public SendingActionType()
        {

        }

        /// <inheritdoc/>
        protected override BusinessAction<SendingSettings, Message> Create()
        {
            // The action gets no template of its own, so PrepareData uses this type's
            // AlarmTemplate or the default.
            return new SendingAction(this);
        }

        /// <inheritdoc/>
        internal override SendingSettings DeserializeSettings(string serializedSettings)
        {
            if (string.IsNullOrEmpty(serializedSettings))
            {
                // Null or empty input gives null settings, and SendingAction then prepares no data
                // and aborts sending.
                return null;
            }

            return new SendingSettings(serializedSettings, EnumeratedValue);
        }

        /// <summary>
        ///   Link the modifiers to the connection string of the current router.
        /// </summary>
        /// <param name="modifiers">The modifiers to link to.</param>
        internal void LinkToGenericSettings(Map<string, IRouterSettingsModifier> modifiers)
        {
            if (modifiers == null)
            {
                return;
            }

            foreach (var key in modifiers.AValues)
            {
                var modifier = modifiers[key];
                // The router is recorded before Apply runs, so it stays registered even when Apply
                // throws.
                modifier.AffectedRouters.Add(new Pair<string, Common.UIData.UIData>(key, Router.ConfigurationData));

                try
                {
                    modifier.Apply(key, Router.ConfigurationData);
                }
                catch (Exception exception)
                {
                    // Failures are only traced, so the remaining keys are still applied.
                    Tracer.Trace(TraceLevel.Debug.Scope(TraceScopes.Routers), this, nameof(LinkToGenericSettings), new object[] { modifiers },
                        $"An error occurred while applying the configuration. Key='{key}' Router.ConfigurationData='{Router.ConfigurationData}'", exception);
                }
            }
        }

        /// <inheritdoc/>
        internal override string SerializeSettings(SendingSettings settings)
        {
            if (settings == null)
            {
                // Null settings serialize to an empty string, which DeserializeSettings turns back
                // into null.
                return string.Empty;
            }

            // The serialized form is the recipient string alone; connections are not persisted.
            return settings.Recipients;
        }

        /// <inheritdoc/>
        public override bool Validate(string serializedSettings)
        {
            return Router.ValidateAddresses(serializedSettings);
        }

        #endregion
    }
}
