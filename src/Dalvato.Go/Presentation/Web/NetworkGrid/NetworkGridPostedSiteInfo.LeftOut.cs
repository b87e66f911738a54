using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Dalvato.Go.Presentation.Web.NetworkGrid
{
    /// <summary>
    /// Classe di supporto utilizzata nel deserializzatore Json del componente NetworkGrid.js
    /// </summary>
    public sealed class NetworkGridPostedSiteInfo
    {
        /// <summary>
        /// Non è un dizionario, l'id viene utilizzato in altre classi del namespace per ciclare programmaticamente.
        /// </summary>
        public IList<NetworkGridPostedNetworkInfo> PostedNetworks { get; private set; }

        /// <summary>
        /// Conta quante Networks sono "Selected" dentro "PostedNetworks"
        /// </summary>
        public int SelectedNetworksCount
        {
            // Counts only networks flagged Selected; an empty PostedNetworks gives 0.
            get { return PostedNetworks.Count(n => n.Selected); }
        }

        /// <summary>
        /// Conta le coppie di Family/Address selezionate in tutte le Network selezionate.
        /// </summary>
        public int SelectedAddressesOnSelectedNetworksCount
        {
            get
            {
                // Pairs of unselected networks are excluded; duplicate pairs are each counted, so
                // two identical pairs count as 2.
                return PostedNetworks
                    .Where(x => x.Selected)
                    .SelectMany(x => x.FamilyAddressPairs)
                    .Count();
            }
        }

        /// <summary>
        /// Raccoglie tutte le risorse di tutte le network e tutti i device in un unico elenco.
        /// </summary>
        IEnumerable<NetworkGridPostedResourceInfo> Resources
        {
            get
            {
                // Flattens every network and device regardless of Selected, so validation and
                // normalization touch unselected resources too.
                return PostedNetworks
                    .SelectMany(n => n.PostedDevices, (n, d) => new { n, d })
                    .SelectMany(a => a.d.PostedResources, (a, r) => r);
            }
        }

        /// <summary>
        /// Raccoglie tutti i devices in un unico elenco
        /// </summary>
        IEnumerable<NetworkGridPostedDeviceInfo> Devices
        {
            get
            {
                return PostedNetworks
                    .SelectMany(n => n.PostedDevices, (n, d) => d);
            }
        }

        /// <summary>
        /// Cerca la network corrispondente all'id in input all'interno di PostedNetworks.
        /// </summary>
        public NetworkGridPostedNetworkInfo GetPostedNetworkInfo(string id)
        {
            // Returns the first match by ordinal Id comparison, or null when none matches; later
            // duplicates are ignored.
            return PostedNetworks.FirstOrDefault(n => n.Id == id);
        }

        /// <summary>
        /// Cerca il device corrispondente all'id in input all'interno di Devices.
        /// </summary>
        public NetworkGridPostedDeviceInfo GetPostedDeviceInfo(string id)
        {
            // Searches devices across all networks; two networks posting the same device Id return
            // the first one found.
            return Devices.FirstOrDefault(d => d.Id == id);
        }

        /// <summary>
        /// Cerca la risorsa corrispondente all'id in input all'interno di Resources.
        /// </summary>
        public NetworkGridPostedResourceInfo GetPostedResourceInfo(string id)
        {
            // Returns null when no resource matches, so callers must check before use.
            return Resources.FirstOrDefault(r => r.Id == id);
        }

        /// <summary>
        /// Controlla che in tutte le reti selezionate la fine dell'intervallo di scansione non preceda l'inizio.
        /// </summary>
        public bool ScanRangeIsValid()
        {
            foreach (var n in PostedNetworks)
            {
                if (n.Selected)
                {
                    // The range compares as (family, address): family decides first. Example:
                    // start 100/5, end 101/1 is valid because the end family is higher.
                    if (n.EndFamily < n.StartFamily)
                        return false;

                    // Address only matters when families are equal: 100/5 to 100/3 is rejected,
                    // 100/3 to 100/3 is accepted.
                    if (n.EndFamily == n.StartFamily && n.EndAddress < n.StartAddress)
                        return false;
                }
            }

            // With no selected networks, or none posted, the range counts as valid.
            return true;
        }

        /// <summary>
        /// Controlla che nessun ritardo sia negativo o maggiore dell'impostazione di sistema GenericSetting, variabile defaultAlarmDelayMaximum
        /// </summary>
        public bool AreAlarmDelaysValid(int genericSettingsDefaultAlarmDelayMaximum)
        {
            // Both bounds are inclusive: with maximum 60, delays 0 and 60 pass, -1 and 61 fail. No
            // resources gives true.
            return Resources.All(r => r.Delay >= 0 && !(r.Delay > genericSettingsDefaultAlarmDelayMaximum));
        }

        /// <summary>
        /// Controlla che per ogni risorsa UserDefinedAlarmThresholdHigh sia maggiore di UserDefinedAlarmThresholdLow (anche se solo quando c'è un valore in entrambe le proprietà)
        /// </summary>
        public bool AreUserDefinedAlarmsThresholdValid()
        {
            // Resources missing either threshold are skipped; equal values fail because high must
            // be strictly greater, e.g. 5/5 is invalid.
            return Resources
                .Where(r1 => r1.UserDefinedAlarmThresholdHigh.HasValue && r1.UserDefinedAlarmThresholdLow.HasValue)
                .All(r2 => r2.UserDefinedAlarmThresholdHigh.Value > r2.UserDefinedAlarmThresholdLow.Value);
        }

        /// <summary>
        /// Sostituisce ogni ritardo negativo con lo zero e imposta a genericSettingsDefaultAlarmDelayMaximum ogni sforamento del massimo ritardo possibile impostato dalle Impostazioni di sistema - GenericSettings.
        /// </summary>
        /// <param name="genericSettingsDefaultAlarmDelayMaximum">la massima soglia effettiva sul ritardo dell'allarme</param>
        public void NormalizeAlarmDelays(int genericSettingsDefaultAlarmDelayMaximum)
        {
            foreach (var r in Resources)
            {
                // The negative check runs first so a negative maximum still ends on the maximum:
                // with maximum -3, a delay of -5 becomes 0 then -3.
                if (r.Delay < 0)
                {
                    r.Delay = 0;
                }

                if (r.Delay > genericSettingsDefaultAlarmDelayMaximum)
                {
                    r.Delay = genericSettingsDefaultAlarmDelayMaximum;
                }
            }
        }

        /// <summary>
        /// Normalizza ogni soglia utente non valida ripulendo il valore della soglia massima
        /// </summary>
        public void NormalizeUserDefinedAlarmsThresholds()
        {
            // Only resources with both thresholds set are touched; a lone high or low is kept as
            // posted.
            foreach (var r in Resources.Where(x => x.UserDefinedAlarmThresholdHigh.HasValue && x.UserDefinedAlarmThresholdLow.HasValue))
            {
                decimal? high = r.UserDefinedAlarmThresholdHigh, low = r.UserDefinedAlarmThresholdLow;
                // Equal values are cleared too, matching the strict rule in
                // AreUserDefinedAlarmsThresholdValid: high 5, low 5 leaves high null.
                if (high <= low && (high != null && low != null))
                {
                    // Only the high threshold is dropped; low is kept.
                    r.UserDefinedAlarmThresholdHigh = null;
                }
            }
        }

        /// <summary>
        /// Raccoglie il singolo device cliccato per il pannello dei dettagli;
        /// </summary>
        public NetworkGridPostedDeviceInfo GetSingleDeviceSelected()
        {
            // Returns the first selected device across all networks, or null; further selected
            // devices are ignored.
            return Devices.FirstOrDefault(d => d.Selected);
        }

        /// <summary>
        /// Costruttore
        /// </summary>
        public NetworkGridPostedSiteInfo()
        {
            PostedNetworks = new List<NetworkGridPostedNetworkInfo>();
        }
    }
}
