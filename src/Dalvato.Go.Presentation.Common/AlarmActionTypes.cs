/*
 * Translates between public action types and the Guid ids of their business action types, in both
 * directions, through one lazily created shared instance. Its map is filled from
 * BusinessActionTypes on first lookup. Command execution maps to the alarm command-couple action,
 * and the Televis, e-mail, SMS and call actions each map to the sending action for that route.
 */
using System;
using Dalvato.Go.Business.Actions;
using Dalvato.Go.BusinessObjects.Recipients;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Presentation.Common
{
    public sealed class AlarmActionTypes
    {
        private static readonly Object _instanceSynchronization = new Object();

        private static AlarmActionTypes _instance;

        private static Map<PublicActionType, Guid> _map;

        public static AlarmActionTypes Instance
        {
            get
            {
                // Creation runs under the lock, so concurrent first callers all receive the same
                // instance.
                lock (_instanceSynchronization)
                {
                    if (_instance == null)
                        _instance = new AlarmActionTypes();

                    return _instance;
                }
            }
        }

        private static Map<PublicActionType, Guid> Map
        {
            get
            {
                // Filled on first lookup rather than at type load, so BusinessActionTypes is only
                // consulted once a translation is actually requested.
                if (_map == null)
                    _map = new Map<PublicActionType, Guid>(
                        PublicActionType.ExecuteCommand, BusinessActionTypes.Instance.Get<AlarmCommandCoupleActionType>().Id,
                        PublicActionType.TelevisTwin, BusinessActionTypes.Instance.GetSending(EnumeratedRouteType.Televis).Id,
                        PublicActionType.SendEmail, BusinessActionTypes.Instance.GetSending(EnumeratedRouteType.EMail).Id,
                        PublicActionType.SendSms, BusinessActionTypes.Instance.GetSending(EnumeratedRouteType.Sms).Id,
                        PublicActionType.MakePhoneCall, BusinessActionTypes.Instance.GetSending(EnumeratedRouteType.Call).Id);

                return _map;
            }
        }

        /// <summary>
        /// Forward lookup: public action type to business action id.
        /// </summary>
        public Guid this[PublicActionType type] { get { return Map[type]; } }

        /// <summary>
        /// Reverse lookup over the same map: business action id back to public action type.
        /// </summary>
        public PublicActionType this[Guid guid] { get { return Map[guid]; } }
    }
}
