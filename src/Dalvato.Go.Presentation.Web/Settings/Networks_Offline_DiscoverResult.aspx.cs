using System;
using System.Linq;
using System.Web.UI.WebControls;
using Dalvato.Go.Business.Offline;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.NetworkGrid;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_Offline_DiscoverResult : WebPage
    {

        /// <summary>
        /// The cast requires this page to run under the WorkingArea master; any other master page throws
        /// here. The side menu is hidden before the base init runs.
        /// </summary>
        protected internal override void OnInit(EventArgs e)
        {
            // Nasconde il menu Laterale
            ((WorkingArea)Master).MenuVisible(false);

            // The base init runs after the menu is hidden, so the base page starts from the
            // reduced layout.
            base.OnInit(e);
        }

        #region WebPage methods

        /// <summary>
        /// The scan result is read from the session on each request, so it must still be there when
        /// the return button posts back. The grid networks are assigned before the level flags so
        /// that the expansion applies to the current data.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Labels are set on every load, not only the first, because with view state off the
            // link text would otherwise be lost after a postback.
            SetLabels();
            // View state is turned off because the grid, its columns and the link text are all
            // rebuilt from the session on every request, postbacks included. Any control state
            // that must survive a postback has to be set again here.
            base.EnableViewState = false;

            // Recupera l'oggetto di tipo OfflineSite inserito in sessione
            var offlineSite = ((OfflineSite)Session["ScannedSiteOfflineWithApplicationInfo"]);
            // Costruisce il modello della netgrid
            var networkGridSiteDTO = NetworkGridProvider.TransformAndTranslateForOffline(offlineSite, CultureInfo, GridLevel.Three);

            // Assegna la gridview alla griglia
            NetworksGrid1.Networks = networkGridSiteDTO.Networks;
            // Assegna alcuni valori di default Offline alla pagina
            NetworksGrid1.DisableDevicesInNoLink = false;
            NetworksGrid1.DisableDevicesInNoLink = false;
            // Gestisce la visibilità delle colonne della NetGrid
            SetGridColumns();

            // Se non è un postback
            if (!IsPostBack)
            {
                // Espande la NetGrid sul 2° livello (Reti)
                NetworksGrid1.Level2Checked = true;
            }
        }

        /// <summary>
        /// Imposta la visibilità delle colonne sui 3 livelli visualizzati
        /// </summary>
        private void SetGridColumns()
        {
            // Simboli delle Reti fisiche
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            // Nome della Interfaccia associata alla Rete fisica
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Interface.ToString()].Visible = true;
            // Licenza associata alle Rete fisica
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1License.ToString()].Visible = true;
            // Porta di comunicazione relativa alla Rete fisica (o indirizzo ip per Ethernet)
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Port.ToString()].Visible = true;
            // Numero di device sulla Rete fisica
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1DevicesCount.ToString()].Visible = true;

            // Indirizzi sui bus fisici delle Reti
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            // Indirizzi sulla rete dei device
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2Address.ToString()].Visible = true;
            // Modello dei device
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2PhysicalShortName_aka_model.ToString()].Visible = true;
            // Stato di comunicazione dei device sulle reti
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2DeviceStateAfterOfflineScan.ToString()].Visible = true;
            // Numero di sonde presenti sulla periferica
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2ResourcesCount.ToString()].Visible = true;

            // Quadratini Colorati
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3Color.ToString()].Visible = true;
            // Icone del tipo di risorsa
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            // Nome della risorsa
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3CalculatedName.ToString()].Visible = true;
            // Ritardo allarme della risorsa
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3AlarmDelay.ToString()].Visible = true;
            // Offset Allarme minimo risorsa
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3UserDefinedAlarmThresholdLow.ToString()].Visible = true;
            // Offset Allarme massimo risorsa
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3UserDefinedAlarmThresholdHigh.ToString()].Visible = true;
            // Modello della risorsa e Codice Dalvato
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3PhysicalShortName_showsResourceCode.ToString()].Visible = true;
            // Stato di comunicazione delle risorse
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3DeviceStateAfterOfflineScan.ToString()].Visible = true;

            // Visualizza i tre livelli: rete, device e sensore
            NetworksGrid1.ShowLevel = VisibleLevel.All;
            // Primo livello compresso o espanso
            NetworksGrid1.Level1Compressed = false;
            // Secondo livello compresso o espanso
            NetworksGrid1.Level2Compressed = true;
        }

        /// <summary>
        /// This popup has no images to set, so the override is left empty on purpose.
        /// </summary>
        protected override void SetImages()
        {
        }

        /// <summary>
        /// Only the return link needs translated text; its key names the physical networks page
        /// that the redirect opens.
        /// </summary>
        protected override void SetLabels()
        {
            LinkButtonReturn.Text = Translate(DictionaryConstants.OFFLINE_NETWORKS_POPUP_SCAN_RESULT_RETURN_TO_PHYSICAL);
        }

        /// <summary>
        /// The title is left empty here; the popup frame does not get one from this page.
        /// </summary>
        protected override void SetTitle()
        {
        }

        #endregion

        /// <summary>
        /// This handler does nothing, so a postback through it only runs Page_Load again.
        /// </summary>
        protected void ilbClose_Click(object sender, EventArgs e)
        {
        }

        // Evento sul button "Torna a Online"
        protected void LinkButtonReturn_Click(object sender, EventArgs e)
        {
            // Ricostruisce la pagina di provenienza per fare il redirect passandogli il parametro
            // URL_PARAMETER_ONLINE_OFFLINE_MODE_TOGGLE. Senza il parametro a seconda del tipo di progetto
            // (se Off-line o On-line) porta alla corrispondente scelta della tab
            // Per il parametro vedere Networks_Offline.aspx.cs
            var url = String.Concat("/Settings/Networks_Offline.aspx?", Networks_Offline.URL_PARAMETER_ONLINE_OFFLINE_MODE_TOGGLE);
            // Chiude il popup di scansione e fa il redirect con il nuovo url
            PopupGenericFrame.RegisterClosePopupAndRedirectFromServerSideScript(ClientScript, GetType(), url);
        }
    }
}
