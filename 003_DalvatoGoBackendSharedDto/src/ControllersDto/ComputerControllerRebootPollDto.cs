using Dalvato.Go.Backend.Shared.Dto.Business.Parameters;
using Dalvato.Go.Backend.Shared.Dto.Files;
using Dalvato.Go.Backend.Shared.Dto.Monitoring.Alarms;
using Dalvato.Go.Backend.Shared.Dto.Monitoring.Items;
using Dalvato.Go.Backend.Shared.Dto.Monitoring.Members;
using Dalvato.Go.Backend.Shared.Dto.Monitoring.Measurements;
using Dalvato.Go.Backend.Shared.Dto.Monitoring.Models;
using Dalvato.Go.Backend.Shared.Dto.Monitoring.Realms;
using Dalvato.Go.Backend.Shared.Dto.Monitoring.Sensors;
using Dalvato.Go.Backend.Shared.Dto.Monitoring.Values;
using Dalvato.Go.Backend.Shared.Dto.Subscriptions;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    /// <summary>
    /// Property names form the JSON contract that backend and clients share, so renaming one
    /// changes the wire format.
    /// </summary>
    public class ComputerControllerRebootPollDto
    {
        /// <summary>
        /// If a response omits this field, deserialization leaves it at false, which reads as not
        /// ready.
        /// </summary>
        public bool ServerReady { get; set; }   
    }
}
