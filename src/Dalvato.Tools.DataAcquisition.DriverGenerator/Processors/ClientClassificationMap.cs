using System;
using Dalvato.Go.Constants.Enums.Legacy;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    using P0435V16 = Dalvato.Tools.DataAcquisition.DriverGenerator.Common.P0435Version;

    /// <summary>
    /// Provides the mapping between the classification criterial commands on parameters in Excel
    /// and the concrete types of classification on these parameters.
    /// </summary>
    public class ClientClassificationMap
    {
        private string typeSignature;
        /// <summary>
        /// Null for network command entries, which carry no resource type.
        /// </summary>
        private ResourceType? resourceType;
        private ClientClassification clientClassification;

        private const string _RTC_COMMAND = "RTCCommand";

        /// <summary>
        /// true if this map treats an particular combination of type signature and resource type like one of the types in the ClientClassification enumerated.
        /// </summary>
        public ClientClassificationMap(string typeSignature, ResourceType? resourceType, ClientClassification clientClassification)
        {
            this.typeSignature = typeSignature;
            this.resourceType = resourceType;
            this.clientClassification = clientClassification;
        }

        /// <summary>
        /// Table for protocol version 3.16. Entries are matched by type signature; both System and
        /// RTCCommand map to a network command.
        /// </summary>
        private static ClientClassificationMap[] map316 = new ClientClassificationMap[]
        {
            new ClientClassificationMap("PA", ResourceType.Analog, ClientClassification.Resource),

            new ClientClassificationMap("DI", ResourceType.Digital, ClientClassification.Resource),

            new ClientClassificationMap("DU", ResourceType.Unsigned, ClientClassification.Resource),

            new ClientClassificationMap("TX", ResourceType.Text, ClientClassification.Resource),

            /// Entidad intencionadamente duplicada:
            /// Mapeo GATEWAY 2.00 De valor NetCommandsOutOfArborescence a valor RTCCommand.
            ///
            new ClientClassificationMap("System", null, ClientClassification.NetCommand),

            /// Entidad intencionadamente duplicada:
            /// Mapeo GATEWAY 2.00 De valor NetCommands a valor RTCCommand.
            ///
            new ClientClassificationMap(_RTC_COMMAND, null, ClientClassification.NetCommand)
        };

        /// <summary>
        /// Posible mapeo de los tipos de clasificación de parámetros a los que hacen referencia los distintos productos.
        /// </summary>
        private static ClientClassificationMap[] map41 = new ClientClassificationMap[]
        {
            /// Parámetros pertenecientes a la clase PA
            ///
            new ClientClassificationMap("PA", ResourceType.Analog, ClientClassification.Resource),

            /// Parámetros pertenecientes a la clase AF
            ///
            new ClientClassificationMap("AF", ResourceType.Analog, ClientClassification.Resource),

            /// Parámetros pertenecientes a la clase AF de tipo DI
            ///
            new ClientClassificationMap("AFD", ResourceType.Digital, ClientClassification.Resource),

            /// Parámetros pertenecientes a la clase DI
            ///
            new ClientClassificationMap("DI", ResourceType.Digital, ClientClassification.Resource),

            /// Parámetros pertenecientes a la clase DU
            ///
            new ClientClassificationMap("DU", ResourceType.Unsigned, ClientClassification.Resource),

            /// Parámetros pertenecientes a la clase TX
            ///
            new ClientClassificationMap("TX", ResourceType.Text, ClientClassification.Resource),

            /// Entidad intencionadamente duplicada:
            /// Mapeo GATEWAY 2.00 De valor NetCommands a valor RTCCommand.
            ///
            new ClientClassificationMap("System", null, ClientClassification.NetCommand),

            /// Entidad intencionadamente duplicada:
            /// Mapeo GATEWAY 2.00 De valor NetCommandsOutOfArborescence a valor RTCCommand.
            ///
            new ClientClassificationMap(_RTC_COMMAND, null, ClientClassification.NetCommand),

            new ClientClassificationMap(_RTC_COMMAND, null, ClientClassification.NetCommand),

            /// El RTC command tiene un formato distinto en las súper-placas de la versión 4.1 que en las anteriores
            ///
            new ClientClassificationMap("RTC", null, ClientClassification.Resource),
        };

        /// <summary>
        /// Selecciona el mapeo de clasificaciones acorde a la versión de protocolo P0435.
        /// </summary>
        public static ClientClassificationMap[] Map(P0435V16 version)
        {
            switch (version)
            {
                case P0435V16.V3_16:
                    return map316;
                case P0435V16.V4_1:
                    return map41;
                default:
                    throw new Exception("Unknown version.");
            }
        }

        /// <summary>
        /// The same literal is checked under both known versions; unknown versions still throw, as
        /// in Map.
        /// </summary>
        public static bool IsRTC(P0435V16 version, string classificationString)
        {
            switch (version)
            {
                case P0435V16.V3_16:
                    return classificationString == _RTC_COMMAND;
                case P0435V16.V4_1:
                    return classificationString == _RTC_COMMAND;
                default:
                    throw new Exception("Unknown version.");
            }
        }

        public string TypeSignature
        {
            get
            {
                return typeSignature;
            }
        }

        public ResourceType? ResourceType
        {
            get
            {
                return resourceType;
            }
        }

        public ClientClassification ClientClassification
        {
            get
            {
                return clientClassification;
            }
        }
    }
}
