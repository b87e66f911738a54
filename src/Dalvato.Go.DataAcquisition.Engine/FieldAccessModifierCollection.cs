using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;
using System;
using System.Collections.Generic;
using System.IO.Ports;

namespace Dalvato.Go.DataAcquisition.Engine
{
    /// <summary>
    ///     Collezione dei modificatori di accesso alla rete di campo. Ogni elemento di questa collezione è valido per un certo protocollo e/o driver.
    /// </summary>
    public class FieldAccessModifierCollection:Dictionary<FieldAccessModifierKey, FieldAccessModifier>
    {
        private NetworkInterfaceConfigurationArguments networkInterfaceConfigurationArguments;

        public FieldAccessModifierCollection()
        {
        }

        /// <summary>
        ///     Collega i formati dei driver al "servizio" di accesso al bus ad essi abbinati.
        /// </summary>
        /// <param name="args">Configurazione della rete.</param>
        public void Link(NetworkInterfaceConfigurationArguments args)
        {
            // Cached modifiers depend on the hardware and ports in the previous arguments, so they
            // are all discarded. Link must run before any Get, because every lookup reads these
            // arguments.
            this.Clear();
            networkInterfaceConfigurationArguments = args;

            // Tipo hardware rete di campo.
            switch(InterfaceType.HardwareType)
            {
                case NetworkInterfaceHardwareType.DatLogRS485:
                    // Prevista porta seriale specifica del PC.
                    LinkModifierToProtocolForAll();
                    break;
                case NetworkInterfaceHardwareType.DatLogSM:
                    // Prevista porta seriale specifica del PC.
                    LinkModifierToProtocolForDatLogSM();
                    break;
                // Any hardware not listed gets the same generic ALL entry as RS485 data loggers.
                default:
                    // Prevista configurazione normale. 
                    // Prriorità porta specifica del Driver, poi quelle del PC.
                    LinkModifierToProtocolForAll();
                    break;
            }
        }

        /// <summary>
        ///     Restituisce il riferimento ai valori del modificatore per un certo Driver.
        /// </summary>
        /// <param name="device">Device per il quale è necessario trovare il modificatore di accesso.</param>
        /// <returns>
        ///     I valori per l'accesso alla rete di campo.
        /// </returns>
        public FieldAccessModifier Get( Device device )
        {
            if( null == device || null == device.Driver)
            {
                // Non previsto accesso a rete di campo (probabilmente simulato).
                return null;
            }

            // Il driver ha le caratteristiche per un certo accesso alla rete di campo.
            return Get(device.Driver);
        }

        /// <summary>
        ///     Restituisce il riferimento ai valori del modificatore per un certo Driver.
        /// </summary>
        /// <param name="driver">Driver per il quale è necessario trovare il modificatore di accesso.</param>
        /// <returns>
        ///     I valori per l'accesso alla rete di campo.
        /// </returns>
        public FieldAccessModifier Get( Driver driver )
        {
            // A driver without descriptor data gets no modifier, the same as a missing device.
            if ( null == driver ||
                 null == driver.Anagraphics)
            {
                // Non previsto accesso a rete di campo (probabilmente simulato).
                return null;
            }

            // Il driver ha le caratteristiche per un certo accesso alla rete di campo.
            NetworkProtocol protocol = driver.Anagraphics.NetworkProtocol;

            // Tentativo di trovare una porta specifica
            Guid guid = driver.Anagraphics.GenerationGuid;

            // Verifico se ho un accesso specifico.
            FieldAccessModifier fam = Get(guid, protocol);
            if ( fam == null )
            {
                // Non abbiamo un accesso specifico, vediamo se ci viene imposto un tipo di porta nel driver.
                SerialPortSettings portSettings = null;
                if ( null != driver.Anagraphics.Limitations )
                {
                    if ( null != driver.Anagraphics.Limitations.SerialPortSettings )
                    {
                        // Dati da inserire nella porta seriale della PC.
                        portSettings = driver.Anagraphics.Limitations.SerialPortSettings;
                    }
                }
                // Vecchio comportamento.
                fam = BuildDefaultNetworkAccessModifier(protocol, portSettings);
                // The result is cached under the driver guid even when it is null; a stored null
                // reads as a miss, so it is built again next time.
                this.Add(guid, protocol, fam);
            }
            return fam;
        }

        /// <summary>
        ///     Restituisce il riferimento ai valori del modificatore.
        /// </summary>
        /// <param name="guid">GUID per il quale necessito del modificatore (null significa che non ho guid).</param>
        /// <param name="protocol">Protocollo di rete al quale il modificatore è riferito.</param>
        /// <returns>
        ///     I valori per l'accesso alla rete di campo.
        /// </returns>
        public FieldAccessModifier Get( Nullable<Guid> guid, NetworkProtocol protocol)
        {
            // The protocol is first reduced to a routing, so protocols that map to the same
            // routing share one entry.
            RoutingProtocol routingProtocol = CalculateRoutingProtocol(protocol);
            return Get(guid, routingProtocol);
        }

        /// <summary>
        ///     Restituisce il riferimento ai valori del modificatore.
        /// </summary>
        /// <param name="guid">GUID per il quale necessito del modificatore (null significa che non ho guid).</param>
        /// <param name="routingProtocol">Routing da usare per il modificatore</param>
        /// <returns>
        ///     I valori per l'accesso alla rete di campo.
        /// </returns>
        public FieldAccessModifier Get(Nullable<Guid> guid, RoutingProtocol routingProtocol)
        {
            FieldAccessModifierKey key = new FieldAccessModifierKey(guid, routingProtocol);
            if (this.ContainsKey(key))
            {
                return this[key];
            }
            return null;
        }

        /// <summary>
        ///     Metodo per l'inserimento nella collezione interna del modificatore.
        /// </summary>
        /// <param name="guid">GUID per il quale necessito del modificatore.</param>
        /// <param name="protocol">Protocollo di rete al quale il modificatore è riferito.</param>
        private void Add(Guid guid, NetworkProtocol protocol, FieldAccessModifier newFieldAccessModifier)
        {
            // Il routing non arriva come protocollo ma come "parente".
            RoutingProtocol routingProtocol = CalculateRoutingProtocol(protocol);
            Add(guid, routingProtocol, newFieldAccessModifier);
        }

        /// <summary>
        ///     Metodo per l'inserimento nella collezione interna del modificatore.
        /// </summary>
        /// <param name="guid">GUID per il quale necessito del modificatore.</param>
        /// <param name="routingProtocol">Routing da usare </param>
        private void Add(Guid guid, RoutingProtocol routingProtocol, FieldAccessModifier newFieldAccessModifier)
        {
            // Replaces any existing entry so that Dictionary.Add does not throw on a duplicate
            // key.
            FieldAccessModifierKey key = new FieldAccessModifierKey(guid, routingProtocol);
            if (this.ContainsKey(key))
            {
                this.Remove(key);   // Da riscrivere.
            }
            this.Add(key, newFieldAccessModifier);
        }

        /// <summary>
        ///     Costruisce i parametri per il tipo di accesso alla rete di campo per i driver uni-dispositivo.
        /// </summary>
        /// <param name="protocol">Protocollo di rete.</param>
        /// <param name="serialPortSettings">Impostazioni della porta seriale da utilizzare.</param>
        /// <returns>Parametri di accesso alla rete di campo, null se non è disponibile alcuna porta.</returns>
        private FieldAccessModifier BuildDefaultNetworkAccessModifier ( NetworkProtocol protocol,
                                                                        SerialPortSettings serialPortSettings )
        {

            // Without settings from the driver, the per-protocol port list decides. If the
            // protocol has no port there, no modifier is built.
            if ( serialPortSettings == null )
            {
                if ( PortForProtocol.ContainsKey ( protocol ) )
                {
                    // Passo dal vecchio meccanismo.
                    serialPortSettings = PortForProtocol [ protocol ];
                }
                else
                {
                    return null;
                }
            }

            // Codec da applicare.
            List < CommandCodec > codecModifier = new List < CommandCodec > ();
            if ( CheckingSmartAdapterAvailability ( protocol ) )
            {
                // Previsto codec Packling.
                codecModifier.Add ( SmartAdapterCodec.Create ( serialPortSettings as FullSerialPortSettings ) );
            }

            if ( CheckingPCIAvailability ( protocol ) )
            {
                // Previsto codec USB.
                codecModifier.Add ( new PCICodec ( ) );
            }

            if (GetApplicabilityProtocolSMI(protocol))
            {
                // Previsto codec SMI.

                // creo il "modello" di porta seriale a partire dai parametri di configurazione
                FullSerialPortSettings fullSerialPortSettings;
                // Full settings from the driver or the port list are used as they are. Otherwise
                // the SMI secondary port values from the generic settings are used.
                if ( serialPortSettings is FullSerialPortSettings )
                {
                    fullSerialPortSettings = (serialPortSettings as FullSerialPortSettings);
                }
                else
                {
                    // le impostazioni generiche sono vuote oppure non ho dettagli sulle impostazioni della porta
                    fullSerialPortSettings = new FullSerialPortSettings()
                    {
                        BaudRate = (int) GenericSettings.SmiSecondaryPortBaudRate
                    };

                    // Configured values are 1 for None, 2 for Even and 3 for Odd. Any other value
                    // gives Even.
                    switch ( (int) GenericSettings.SmiSecondaryPortParity )
                    {
                        case 1:
                            fullSerialPortSettings.Parity = Parity.None;
                            break;
                        case 2:
                            fullSerialPortSettings.Parity = Parity.Even;
                            break;
                        case 3:
                            fullSerialPortSettings.Parity = Parity.Odd;
                            break;
                        default:
                            // occhio ho un default sbagliato
                            fullSerialPortSettings.Parity = Parity.Even;
                            break;
                    }

                    // The configured number is cast directly to the StopBits enum value.
                    fullSerialPortSettings.StopBits = (StopBits) ((int) GenericSettings.SmiSecondaryPortStopBits);

                    fullSerialPortSettings.DataBits = (int) GenericSettings.SmiSecondaryPortDataBits;

                }
                // converto il timeout da int (se dalla configurazione o 0) a uint per il codec.
                uint timeoutAsUint = SMICodec.CodeTimeoutValue ( (int) GenericSettings.SmiSecondaryPortTimeout );

                // Il protocollo che mi aspetto in questo modificatore.
                NetworkProtocol chosenNetworkProtocol = ( CheckingSmartAdapterAvailability ( protocol ) ) ?
                                                            ( protocol | NetworkProtocol.SMI ) : protocol;

                // Protocollo SMI
                codecModifier.Add ( SMICodec.Create ( InterfaceType as SMInterface, fullSerialPortSettings,
                                                      chosenNetworkProtocol, timeoutAsUint ) );

            }
            RoutingProtocol routingProtocol = CalculateRoutingProtocol(protocol);
            // RS485 data loggers and SM data loggers always use the port of the interface itself,
            // which overrides any driver or protocol port chosen above.
            if (routingProtocol == RoutingProtocol.ALL)
            {
                if (InterfaceType.HardwareType == NetworkInterfaceHardwareType.DatLogRS485)
                {
                    serialPortSettings = (InterfaceType as PCInterface).PortSettings;
                }
            }

            if (routingProtocol == RoutingProtocol.SM)
            {
                if (InterfaceType.HardwareType == NetworkInterfaceHardwareType.DatLogSM)
                {
                    serialPortSettings = (InterfaceType as SMInterface).PortSettings;
                }
            }

            // Creo il modificatore base.
            FieldAccessModifier fieldAccessModifier = new FieldAccessModifier ();
            fieldAccessModifier.PortSettings = serialPortSettings;
            fieldAccessModifier.RoutingProtocol = routingProtocol;

            // Associo i codec al modificatore.
            if ( codecModifier.Count == 0 )
            {
                fieldAccessModifier.CodecModifier = null;
            }
            else
            {
                foreach ( CommandCodec cc in codecModifier )
                {
                    if ( fieldAccessModifier.CodecModifier == null)
                    {
                        fieldAccessModifier.CodecModifier = cc;
                    }
                    else
                    {
                        // Aggiungo il codec successivo in cascata.
                        fieldAccessModifier.CodecModifier.AddCascadedCodec ( cc );
                    }
                }
            }
        
            return fieldAccessModifier;
        }

        /// <summary>
        ///     Crea la strutturra di accesso alla rete di campo LEGACY per tutti/applicabili driver.
        /// </summary>
        private void LinkModifierToProtocolForAll()
        {
            // Tutti i driver.
            FieldAccessModifierKey key = new FieldAccessModifierKey(null, RoutingProtocol.ALL);

            FieldAccessModifier value = new FieldAccessModifier();
            // Only RS485 data loggers carry a PC port here; other hardware leaves PortSettings
            // null.
            if ( InterfaceType.HardwareType == NetworkInterfaceHardwareType.DatLogRS485 )
            {
                value.PortSettings = (InterfaceType as PCInterface).PortSettings;
            }
            value.RoutingProtocol = RoutingProtocol.ALL;
            this.Add(key, value);
        }

        /// <summary>
        ///     Crea la strutturra di accesso alla rete di campo LEGACY per driver SM fascia 96/48.
        /// </summary>
        private void LinkModifierToProtocolForDatLogSM ()
        {
            // Generic SM entry. The interface is assumed to be an SMInterface, as Link only calls
            // this for DatLogSM hardware.
            FieldAccessModifierKey key = new FieldAccessModifierKey ( null, RoutingProtocol.SM );

            FieldAccessModifier value = new FieldAccessModifier ();
            value.PortSettings = ( InterfaceType as SMInterface ).PortSettings;
            value.RoutingProtocol = RoutingProtocol.SM;
            this.Add ( key, value );
        }

        /// <summary>
        ///     Calcolo la disponibilità di codec Smart Adapter.
        /// </summary>
        /// <param name="protocol">Parametro protocollo di rete.</param>
        /// <returns>True se codec disponibile.</returns>
        private bool CheckingSmartAdapterAvailability ( NetworkProtocol protocol )
        {
            // True only for exactly PackLing with an adapter present; combined protocol flags do
            // not match.
            return ( ( protocol == NetworkProtocol.PackLing ) && ( IsThereASmartAdapter ) );
        }

        /// <summary>
        ///     Calcolo la disponibilità di codec USB/PCI.
        /// </summary>
        /// <param name="protocol">Parametro protocollo di rete.</param>
        /// <returns>True se codec disponibile.</returns>
        private bool CheckingPCIAvailability ( NetworkProtocol protocol )
        {
            // RS485 data loggers always get the PCI codec. DatLogPlus gets it for NonMediated, or
            // for PackLing with a Smart Adapter. All other hardware never gets it.
            bool available = false;

            switch ( InterfaceType.HardwareType )
            {
                case NetworkInterfaceHardwareType.DatLogRS485:
                    available = true;
                    break;
                case NetworkInterfaceHardwareType.DatLogPlus:
                    if ( protocol == NetworkProtocol.NonMediated )
                    {
                        available = true;
                    }
                    if ( protocol == NetworkProtocol.PackLing )
                    {
                        if ( IsThereASmartAdapter )
                        {
                            available = true;
                        }
                    }
                    break;
            }

            return available;
        }

        /// <summary>
        ///     Calcolo la disponibilità di codec SMI.
        /// </summary>
        /// <param name="protocol">Parametro protocollo di rete.</param>
        /// <returns>True se codec disponibile.</returns>
        private bool GetApplicabilityProtocolSMI ( NetworkProtocol protocol )
        {
            // Depends only on the hardware: every protocol on a DatLogSM gets the SMI codec, and
            // the protocol is not checked.
            return ( InterfaceType.HardwareType == NetworkInterfaceHardwareType.DatLogSM );
        }

        /// <summary>
        ///     Ottiene il routing applicabile per il protocollo.
        /// </summary>
        /// <param name="protocol">Protocollo di rete usato dal driver.</param>
        /// <returns>Il routing applicabile.</returns>
        private RoutingProtocol CalculateRoutingProtocol(NetworkProtocol protocol)
        {
            // DatLogPlus routes PackLing to SA when no adapter is present and everything else to
            // ALL. ESPlus handles only NonMediated and PackLing; other protocols fall through to
            // NONE.
            switch (InterfaceType.HardwareType)
            {
                case NetworkInterfaceHardwareType.DatLogPlus:
                    {
                        if ((protocol == NetworkProtocol.PackLing) && (IsThereASmartAdapter == false))
                        {
                            return RoutingProtocol.SA;
                        }
                    }
                    return RoutingProtocol.ALL;
                case NetworkInterfaceHardwareType.DatLogRS485:
                    return RoutingProtocol.ALL;
                case NetworkInterfaceHardwareType.ESPlus:
                    if (protocol == NetworkProtocol.NonMediated)
                    {
                        return RoutingProtocol.RS485;
                    }
                    if (protocol == NetworkProtocol.PackLing)
                    {
                        if (IsThereASmartAdapter)
                        {
                            return RoutingProtocol.RUT;
                        }
                        return RoutingProtocol.SA;
                    }
                    break;
                case NetworkInterfaceHardwareType.RS485:
                    {
                        // Flags are combined, so a protocol carrying both NonMediated and PackLing
                        // routes as RS485 | SA. A protocol carrying neither stays NONE.
                        RoutingProtocol routing = RoutingProtocol.NONE;
                        if ((protocol & NetworkProtocol.NonMediated) == NetworkProtocol.NonMediated)
                        {
                            // Il gateway supporta la DLE.
                            routing |= RoutingProtocol.RS485;
                        }
                        if ((protocol & NetworkProtocol.PackLing) == NetworkProtocol.PackLing)
                        {
                            // Il gateway supporta il Packling.
                            routing |= RoutingProtocol.SA;
                        }
                        return routing;
                    }
                case NetworkInterfaceHardwareType.DatLogSM:
                    return RoutingProtocol.SM;
                case NetworkInterfaceHardwareType.Http:
                    {
                        RoutingProtocol routing = RoutingProtocol.NONE;
                        // Only PackLing is routed over HTTP, as IN; everything else gives NONE.
                        if ((protocol & NetworkProtocol.PackLing) == NetworkProtocol.PackLing)
                        {
                            routing |= RoutingProtocol.IN;
                        }
                        return routing;
                    }
            }
            return RoutingProtocol.NONE;
        }

        #region Scorciatoie ai settings globali

        /// <summary>
        ///     Verifico se il convertitore USB a TTL è presente.
        /// </summary>
        private bool IsThereASmartAdapter
        {
            get
            {
                // Reads the arguments stored by Link, so it fails if Link has not been called.
                return networkInterfaceConfigurationArguments.IsThereASmartAdapter;
            }
        }

        /// <summary>
        ///     InterfaceType da passare dall'esterno, eliminando le dipendenze col setting globale.
        /// </summary>
        private InterfaceType InterfaceType
        {
            get
            {
                return networkInterfaceConfigurationArguments.InterfaceType;
            }
        }

        /// <summary>
        ///     Dati delle porte da passare dall'esterno, eliminando le dipendenze col setting globale.
        /// </summary>
        private ListOfPortSettings PortForProtocol
        {
            get
            {
                return networkInterfaceConfigurationArguments.ListOfPortSettings;
            }
        }

        #endregion
    }
}
