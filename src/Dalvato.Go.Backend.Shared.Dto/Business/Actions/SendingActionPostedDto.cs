/*
 * Holds a sending action as posted from a form, mostly as public fields rather than properties.
 * Only TypeIdString is a property, and it carries the type id as text where SendingActionDto holds
 * a Guid.
 */
using System.Collections.Generic;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Actions
{
    public class SendingActionPostedDto
    {
        public string Address1;
        public string Address2;
        public string Address3;
        /// <summary>
        /// No constructor sets these lists, so they are null unless the posted data supplies them.
        /// </summary>
        public List<string> ArgsOnActive;
        public List<string> ArgsOnInactive;
        public string CommandIdOnActive;
        public string CommandIdOnInactive;
        public string Coordinates;
        public string Description;
        public string Email;
        public bool Enabled;
        public string Name;
        public string Phone;
        public string Port1;
        public string Port2;
        public string Port3;
        public int RecordId;
        public bool Relay1;
        public bool Relay2;
        public string TwinSms;
        public string UserAction;
        public string TypeIdString { get; set; }
    }
}
