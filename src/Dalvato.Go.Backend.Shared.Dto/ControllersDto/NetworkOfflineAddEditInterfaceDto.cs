/*
 * Supplies an offline interface for adding or editing, with its protocol, fieldbus and COM port
 * choices as id and name pairs.
 */
using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.Business.Offline;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class NetworkOfflineAddEditInterfaceDto
    {
        public List<IdNameDto<int, string>> ProtocolList { get; set; }
        public List<IdNameDto<int, string>> FieldbusList { get; set; }
        public List<IdNameDto<string, string>> ComPortList { get; set; }
        public OfflineInterfaceDto OfflineInterface { get; set; }
    }
}
