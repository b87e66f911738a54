/*
 * Shares AT modems between connections through the registry ConnectionFactory.ModemsInUse, which
 * is guarded by one static lock. Connect first asks any other owner of the same modem to cut short
 * a pending delayed disconnection and cancels its own. Then, under the lock, it resets the modem,
 * dials through the subclass and registers itself as owner. Disconnect and the forced path both
 * end in InstantDisconnection, which drops routes, hangs up through the subclass and removes the
 * registry entry only when this instance owns it.
 */
using Dalvato.Go.BusinessObjects.Connections;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Routing.Common.ATModems;
using Dalvato.Go.Trace;
using System.Threading;

namespace Dalvato.Go.Business.Connections
{
    public abstract class ModemConnection : ConnectionCore
    {
        /// <summary>
        /// The as cast yields null for any medium that is not an AT modem medium.
        /// </summary>
        protected ATModemMedium Modem { get { return Medium as ATModemMedium; } }

        /// <summary>
        /// Guards _disconnectionThread. In Disconnect and in the forced path it is taken before
        /// _modemInUse, so the two locks always nest in that order.
        /// </summary>
        private readonly object _connectionSynchronization = new object();
        /// <summary>
        /// Static, so a single lock serialises modem ownership changes across all modem connection
        /// instances.
        /// </summary>
        private static readonly object _modemInUse = new object();
        /// <summary>
        /// A thread running a delayed disconnection, if there is one; each path that stops it
        /// aborts it and clears the field.
        /// </summary>
        Thread _disconnectionThread;

        private readonly object _synch = new object();

        protected ModemConnection()
        {
            _disconnectionThread = null;
        }

        public override bool Connect()
        {
            ModemConnection otherConnectionWithSameMedium = null;

            // The registry is only read here and the lock is then released, because forcing the
            // other owner's disconnection takes that owner's lock and then this same static lock.
            lock (_modemInUse)
            {
                var fsb = new FastStringBuilder();
                fsb.Append("Entering Modem in use section with ");
                fsb.AppendLine(EntryName);
                fsb.Append(ConnectionFactory.ModemsInUse.Count.ToString());
                fsb.AppendLine(" modems in use.");
                LogError(fsb.ToString());

                if (ConnectionFactory.ModemsInUse.ContainsKey(Modem))
                {
                    otherConnectionWithSameMedium = ConnectionFactory.ModemsInUse[Modem];
                }
            }

            // If another connection owns the modem and has no delayed disconnection pending, the
            // forced path returns false and Connect gives up.
            if (otherConnectionWithSameMedium != null
                && otherConnectionWithSameMedium != this)
            {
                if (!otherConnectionWithSameMedium.IfItIsDisconnectingForceDisconnection())
                {
                    LogError("I can't force disconnection of the modem");
                    return false;
                }
            }

            IfItIsDisconnectingAbortDisconnection();

            lock (_modemInUse)
            {
                // The registry is checked again under the lock. If the modem is still registered,
                // success depends only on whether this connection reports itself as connected.
                if (ConnectionFactory.ModemsInUse.ContainsKey(Modem))
                {
                    if (IsConnected)
                    {
                        return true;
                    }
                    LogError("Somebody else is using this medium [modem]. Please retry later.");
                    return false;
                }
                if (IsConnected)
                {
                    Tracer.Trace(TraceScope.Error, "A connected connection without a modem in use was detected : " + EntryName);
                }

                // A short-lived handler prepares the modem before dialling: init string, the APN
                // context on GPRS media, then a forced hangup. It is discarded whether or not it
                // started, and only then does SpecializedConnect run.
                var modem = new ATModemHandler(Modem.ComName);
                if (modem.Start(Modem.PortSettings))
                {
                    modem.SendInitString("ATE0V1&C1&D2\r\n");

                    if ((Medium.Compatibility & MediumCompatibility.GPRS) == MediumCompatibility.GPRS)
                    {
                        // On GPRS media PhoneOrAPN is used as the packet context's APN.
                        modem.SendInitString("AT+CGDCONT=1,\"IP\",\"" + PhoneOrAPN + "\"\r\n");
                    }

                    modem.ForcedHangup();
                }
                modem.DiscardModem();

                // The connection registers as owner only after the subclass connects, so a failed
                // dial leaves the modem unowned.
                if (!SpecializedConnect())
                {
                    return false;
                }

                ConnectionFactory.ModemsInUse.Add(Modem, this);
            }
            return true;
        }

        /// <summary>
        /// isDelayed is not used here: any pending delayed disconnection is aborted and the link is
        /// dropped at once. The method returns true even when InstantDisconnection fails.
        /// </summary>
        public override bool Disconnect(bool isDelayed)
        {
            lock (_connectionSynchronization)
            {
                if (_disconnectionThread != null)
                {
                    _disconnectionThread.Abort();
                    _disconnectionThread = null;
                }

                InstantDisconnection();
            }

            return true;
        }

        private void IfItIsDisconnectingAbortDisconnection()
        {
            lock (_connectionSynchronization)
            {
                if (_disconnectionThread == null)
                {
                    return;
                }
                _disconnectionThread.Abort();
                _disconnectionThread = null;
            }
        }

        /// <summary>
        /// Returns false when no delayed disconnection is pending, which Connect treats as the
        /// modem being busy. Otherwise the pending thread is aborted, the link is dropped at once
        /// and that outcome is returned.
        /// </summary>
        private bool IfItIsDisconnectingForceDisconnection()
        {
            lock (_connectionSynchronization)
            {
                if (_disconnectionThread == null)
                {
                    return false;
                }
                _disconnectionThread.Abort();
                _disconnectionThread = null;
                return InstantDisconnection();
            }
        }

        /// <summary>
        /// Routes are released before hanging up. If the subclass fails, the registry entry stays,
        /// so the modem still counts as in use.
        /// </summary>
        private bool InstantDisconnection()
        {
            lock (_modemInUse)
            {
                DeRouteAll();

                if (!SpecializedDisconnect())
                {
                    return false;
                }

                if (ConnectionFactory.ModemsInUse.ContainsKey(Modem)
                    && ConnectionFactory.ModemsInUse[Modem] == this)
                {
                    ConnectionFactory.ModemsInUse.Remove(Modem);
                }

                return true;
            }
        }

        protected abstract bool SpecializedConnect();
        protected abstract bool SpecializedDisconnect();

        /// <summary>
        /// Returns the handler's probe result after a forced hangup, or 0 when the port cannot be
        /// started. The per-instance lock keeps this instance's probes from overlapping.
        /// </summary>
        protected override int SpecializedProbeFieldStrength()
        {
            lock (_synch)
            {
                var modem = new ATModemHandler(Modem.ComName);

                var loss = 0;
                if (modem.Start(Modem.PortSettings))
                {
                    modem.ForcedHangup();
                    loss = modem.ProbeFieldStrength();
                }
                else
                {
                    Tracer.Trace(TraceLevel.DevDiagnostic.Scope(TraceScopes.Routers), "Modem not started during field probing. Returning 0%.");
                }
                modem.DiscardModem();

                return loss;
            }
        }
    }
}
