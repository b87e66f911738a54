using System;
using System.Linq;
using System.Web;

using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Business.Data;
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Supervisor;

namespace Dalvato.Go.Presentation.Web.Data {
    /// <summary> 
    /// Extension methods for ResourceLabel
    /// </summary>
    public static class HistoricalDataSessionHelper {
        /// <summary>
        /// Converte un codice codificato come "stringa per web" in un ResourceLabel
        /// </summary>
        /// <param name="label">Il codice codificato come "stringa per web"</param>
        /// <returns>Se il parametro è un codice di una label noto, ritorna il ResourceLabel associato altrimenti ritorna null</returns>
        public static ResourceLabel FromWebQuery(this string label) {
            // Returns null when no known label matches.
            return ResourceLabel.Items.Where(l => l.ToWebQuery() == label).FirstOrDefault();
        }
        /// <summary>
        /// Converte un ResourceLabel in una stringa compatibile la codifica per web
        /// </summary>
        /// <param name="label">Il ResourceLabel</param>
        /// <returns>La stringa equivalente al ResourceLabel</returns>
        public static string ToWebQuery(this ResourceLabel label) {
            // Blanks are removed so the code can sit in a query string.
            return label.Code.RemoveBlanks();
        }
    }

    /// <summary>
    /// Memorizza le informazioni sulla richiesta in corso e sullo stato della pagina (maschera) per l'inserimento di parametri di selezione.
    /// </summary>
    /// <seealso cref="Dalvato.Go.Business.Data.Historical.HistoricalDataRequest"/>
    /// <seealso cref="HistoricalDataSession.Step"/>
    public sealed class HistoricalDataSession {
        /// <summary>
        /// Nome del parametro della query (http) che contiene il valore dell'azione (azione effettuata sulla pagina) riferita al HistoricalDataSession.
        /// <para>Questa costante vale "action".</para>
        /// </summary>
        public const string QueryAction = "action";
        /// <summary>
        /// Nome del parametro della query (http) che contiene il valore della label riferita al HistoricalDataSession.
        /// <para>Questa costante vale "label".</para>
        /// </summary>
        public const string QueryLabel = "label";
        /// <summary>
        /// Nome del parametro della query (http) che contiene il valore del tipo di visualizzazione riferita al HistoricalDataSession.
        /// <para>Questa costante vale "type".</para>
        /// </summary>
        public const string QueryType = "type";
        /// <summary>
        /// Valore del parametro query QueryType utilizzato per specificare i dati in visualizzazione tabellare (QueryType = QueryvalueTypeTable).
        /// </summary>
        public const string QueryvalueTypeTable = "TABLE";
        /// <summary>
        /// Valore del parametro query QueryType utilizzato per specificare i dati in visualizzazione grafica (QueryType = QueryvalueTypeChart).
        /// </summary>
        public const string QueryvalueTypeChart = "CHART";
        /// <summary>
        /// Valore del parametro query QueryType utilizzato per specificare l'assenza di dati (QueryType = QueryvalueTypeNone).
        /// </summary>
        public const string QueryvalueTypeNone = "NONE";

        /// <summary>
        /// Static and not synchronized, so Ids are unique only while instances are not created
        /// concurrently. It counts for the whole process, not per session.
        /// </summary>
        private static int _instanceCount;

        private IHistoricalDataRequest _request;
        private int _step = 1;

        /// <summary>
        /// Costruttore.
        /// </summary>
        /// <param name="session">Indicazione dell'oggetto Session.</param>
        public HistoricalDataSession(HttpSession session) {
            this.Session = session;
            this.Id = _instanceCount++;
        }

        /// <summary>
        /// Costruttore.
        /// </summary>
        /// <param name="session">Indicazione dell'oggetto Session.</param>
        /// <param name="step">Indicazione dello step della pagina.</param>
        /// <param name="mode">Indicazione del tipo di visualizzazione (table o chart).</param>
        public HistoricalDataSession(HttpSession session, int step, HistoricalDataDisplayMode mode)
            : this(session) {
            this.Step = step;
            this.Mode = mode;
            // Running the chained constructor and then this line takes two values from the
            // counter, so Ids from this overload skip one number.
            this.Id = _instanceCount++;
        }

        /// <summary>
        /// Restituisce l'identificatore univoco dell'istanza della classe.
        /// </summary>
        public int Id {
            get;
            private set;
        }

        /// <summary>
        /// Restituisce o imposta il valore che indica il tipo di visualizzazione della maschera di controllo del risultato.
        /// </summary>
        /// <seealso cref="HistoricalDataDisplayMode"/>
        public HistoricalDataDisplayMode Mode {
            get;
            set;
        }

        /// <summary>
        /// Restituisce la pagina attuale in funzione del passo impostato.
        /// </summary>
        public string CurrentPage {
            // Any step or mode with no page of its own resets to step 1 and Table, then calls
            // itself again. That second call always returns the step 1 page.
            get {
                var labelCode = HistoricalDataSessionHelper.ToWebQuery(this.Request.Options.Label);
                switch (this.Step) {
                    case 1:
                        return "/Data/HistoricalTable_01.aspx?" + QueryLabel + "=" + labelCode;
                    case 2:
                        return "/Data/HistoricalTable_02Lite.aspx?" + QueryLabel + "=" + labelCode;
                    case 3: {
                        if (Mode == HistoricalDataDisplayMode.Table)
                            return "/Data/HistoricalTable_03.aspx?" + QueryLabel + "=" + labelCode;
                        if (Mode == HistoricalDataDisplayMode.Chart)
                            return "/Data/HistoricalChart_03.aspx?" + QueryLabel + "=" + labelCode;
                    }
                        break;
                }
                Step = 1;
                Mode = HistoricalDataDisplayMode.Table;
                return this.CurrentPage;
            }
        }

        /// <summary>
        /// Restituisce l'instanza della richiesta di dati.
        /// </summary>
        public IHistoricalDataRequest Request {
            get {
                // The request is created lazily, on first access, from the supervisor.
                return _request ?? (_request = TheSupervisor.Instance.GetNewHistoricalDataRequest());
            }
        }

        /// <summary>
        /// Restituisce o imposta il valore dello step di visualizzazione (principalmente proprietà utilizzato per la navigazione).
        /// </summary>
        public int Step {
            get {
                return _step;
            }
            private set {
                // The step is clamped to 1..3, so Back from step 1 and Forward from step 3 stay
                // where they are.
                _step = value.Between(1, 3);
            }
        }

        private HttpSession Session {
            get;
            set;
        }

        public void Back(HttpResponse response) {
            --this.Step;
            response.Redirect(this.CurrentPage);
        }

        public void FastForward(HttpResponse response) {
            // A profile with a SurrogateId other than -1 goes straight to the results step.
            // Otherwise the step advances by one.
            if (this.Request.BaseProfile.SurrogateId != -1) {
                this.Step = 3;
            }
            else {
                ++this.Step;
            }
            response.Redirect(this.CurrentPage);
        }

        public void Forward(HttpResponse response) {
            ++this.Step;
            response.Redirect(this.CurrentPage);
        }

        public void Reset(HttpResponse response) {
            Step = 1;
            response.Redirect(this.CurrentPage);
        }

        /// <summary>
        /// Imposta il valore dello step in uso.
        /// <para><b>Attenzione</b>: utilizzare preferibilmente i metodi Forward(), Back(), FastForward(), e Reset().</para>
        /// </summary>
        /// <param name="stepNumber">Indicazione dello step di navigazione.</param>
        public void SetStep(int stepNumber) {
            this.Step = stepNumber;
        }

        /// <summary>
        /// Fornisce la stringa di testo tradotta per esprimere il passo di navigazione raggiunto.
        /// </summary>
        /// <param name="cultureCode">Indicazione del codice di cultura.</param>
        /// <returns>La eventuale traduzione se traduzioni esistono per la chiave identificativa fornita, la stringa "Errore inatteso" se il codice di cultura fornito non corrisponde ad alcuna lingua supportata dal sistema altrimenti la stringa "- Nessuna traduzione trovata -".</returns>
        public string StepTranslation(string cultureCode) {
            string modeString = this.Mode == HistoricalDataDisplayMode.Chart ?
                DictionaryConstants.HISTORICAL_CHART.Translate(cultureCode) :
                DictionaryConstants.HISTORICAL_TABLE.Translate(cultureCode);
            var caption = modeString;
            if (this.Request.Options.Label != ResourceLabel.None)
                caption += string.Format(" ({0})", this.Request.Options.Label.TranslationEntry.Translate(cultureCode));
            // The step number is shown in the caption, for example "... - 2".
            return caption + " - " + Step.ToString();
        }

        /// <summary>
        /// Fornisce una rappresentazione completa dell'istanza.
        /// </summary>
        /// <returns>Il String che corrisponde a una rappresentazione completa dell'istanza.</returns>
        public override string ToString() {
            return string.Format("{0} S{1}({2}) {3}", this.Id, this.Step, this.Mode, this.Request);
        }
    }
}
