/*
 * Describes one sending action as read back: its id, name, type code and enabled flag. It then
 * holds per-channel settings: phone, email, three address and port pairs, twin SMS, device
 * coordinates, command ids with argument lists for the active and inactive cases, a recipient, a
 * description and two relay flags.
 */
using System;
using System.Collections.Generic;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Actions
{
    public class SendingActionDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int ActionType { get; set; }
        public bool IsEnabled { get; set; }

        public Guid TypeId { get; set; }
        public string PhoneNumber { get; set; }
        public string Email { get; set; }
        public string Address1 { get; set; }
        public string Port1 { get; set; }
        public string Address2 { get; set; }
        public string Port2 { get; set; }
        public string Address3 { get; set; }
        public string Port3 { get; set; }
        public string TwinSms { get; set; }
        public string DeviceCoordinates { get; set; }
        public string CommandIdOnActive { get; set; }
        public string CommandIdOnInactive { get; set; }
        /// <summary>
        /// Neither argument list is set here, so both stay null until a caller or deserializer
        /// fills them.
        /// </summary>
        public List<string> ArgsOnActive { get; set; }
        public List<string> ArgsOnInactive { get; set; }
        public string Recipient { get; set; }
        public string Description { get; set; }
        public bool Relay1 { get; set; }
        public bool Relay2 { get; set; }
    }
}
