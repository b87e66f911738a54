using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.FieldBusManagement;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;

namespace Dalvato.Go.DataAcquisition.Engine
{
    /// <summary>
    ///     Classe che definisce un singolo elemento di calcolo di accesso alla rete di campo.
    /// </summary>
    public class FieldAccessModifier
    {
        /// <summary>
        ///     Gestore dei comandi (driver).
        /// </summary>
        public CommandCodec CodecModifier
        {
            get; set;
        }

        /// <summary>
        ///     Porta da usare per la comunicazione seriale.
        /// </summary>
        public SerialPortSettings PortSettings
        {
            get; set;
        }

        /// <summary>
        ///     Tipo di routing da applicare al messaggio.
        /// </summary>
        public RoutingProtocol RoutingProtocol
        {
            get; set;
        }

        /// <summary>
        ///     Codec protocollo SMI cui applicare il timeout.
        /// </summary>
        public SMICodec CodecAffectedByTimeout
        {
            get; set;
        }

        /// <summary>
        ///     Applica il modificatore (lato ingresso di comando) alla codifica del comando.
        /// </summary>
        /// <param name="fba">Riferimento all'accesso alla rete di campo.</param>
        /// <param name="codec">Codec dei comandi dei driver.</param>
        /// <returns>
        ///     Vero se l'applicazione è andata a buon fine.
        /// </returns>
        public bool ApplyModifier ( FieldBusAccess fba, CommandCodec codec )
        {
            // The modifier codec is cascaded onto the codec passed in, not onto a copy, so
            // applying the same modifier twice chains it twice.
            if(CodecModifier != null)
            {
                codec.AddCascadedCodec ( CodecModifier );
            }
            // Only SMI codecs take the bus access timeout; other modifiers leave timing untouched.
            if(CodecAffectedByTimeout != null)
            {
                // Applico il timeout per le letture al codec SMI.
                CodecAffectedByTimeout.ChangeTimeout ( fba.TimeOut.Duration );
            }
            // Routing del comando.
            fba.RoutingProtocol = RoutingProtocol;
            fba.SerialSettings = PortSettings;
            // Always returns true; no step here reports failure.
            return true;
        }
    }
}
