using System;
using System.Collections.Generic;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common.Interfaces;

namespace Dalvato.Go.DataAcquisition.Engine
{
    public class DriverFileInfo : IDriverFileInfo
    {
        /// <summary>
        /// Until the descriptor has been read, the file counts as not a driver and not in use, with
        /// no id, no protocol and no models. IsOffline starts as false.
        /// </summary>
        public DriverFileInfo(string path)
        {
            Path = path;
            Id = null;
            NetworkProtocol = null;
            IsItADriver = false;
            IsItInUse = false;
            Models = new List<string>();
        }


        /// <summary>
        /// Percorso dal quale è stato caricato il file descrittore di driver.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Lista dei modelli principali sui quali il driver può essere impiegato.
        /// </summary>
        public List<string> Models { get; set; }

        /// <summary>
        /// Identificativo univoco del driver.
        /// </summary>
        public Nullable<Guid> Id { get; set; }

        /// <summary>
        /// Protocollo gestito dal driver.
        /// </summary>
        public Nullable<NetworkProtocol> NetworkProtocol { get; set; }

        /// <summary>
        /// Indica se il file è un possibile descrittore di driver.
        /// </summary>
        public bool IsItADriver { get; set; }

        /// <summary>
        /// Indica se il driver sta operando su almeno un device trovato.
        /// </summary>
        public bool IsItInUse { get; set; }

        /// <summary>
        /// True se il device su cui il driver è stato lanciato risulta offline.
        /// </summary>
        public bool IsOffline { get; set; }
    }
}
