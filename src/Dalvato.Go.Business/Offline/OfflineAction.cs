/*
 * Holds one offline action's settings as plain settable properties: an id, name, description and
 * enabled flag, an action type, three address and port pairs, phone, email, coordinate and other
 * strings, argument lists and command ids for the active and inactive states, and two relay flags.
 * Nothing here converts or validates, so ports and command ids stay strings exactly as assigned.
 */
namespace Dalvato.Go.Business.Offline
{
    using Business.Actions;
    using System.Collections.Generic;

    public class OfflineAction
    {
        /// <summary>
        /// The constructor sets nothing, so ArgsOnActive and ArgsOnInactive start null, unlike the
        /// lists in OfflineAlarmCategory, and must be assigned before anything is added to them.
        /// </summary>
        public OfflineAction()
        {
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool Enabled { get; set; }

        public EnumeratedActionType ActionType { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string Address3 { get; set; }

        public string Port1 { get; set; }

        public string Port2 { get; set; }

        public string Port3 { get; set; }

        public string TwinSms { get; set; }

        public string Email { get; set; }

        public string Coordinates { get; set; }

        public List<string> ArgsOnActive { get; set; }

        public List<string> ArgsOnInactive { get; set; }

        public string CommandIdOnActive { get; set; }

        public string CommandIdOnInactive { get; set; }

        public string Phone { get; set; }

        public bool Relay1 { get; set; }

        public bool Relay2 { get; set; }
    }
}
