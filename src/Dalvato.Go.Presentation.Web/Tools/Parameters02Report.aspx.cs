/*
 * Renders a printable report of one device's parameters from data kept in the session. Page_Load
 * takes the DeviceParameterSession from Session["ParameterSession"] and stops early when it is
 * missing or has no parameters. Otherwise it fills three literals in order: the device header from
 * SetLabels, the print link, then the table. RenderTable reads its rows from a separate session
 * entry, Session["SelectedParameters"], and RenderRow turns each entry into one HTML row.
 * SetLabels needs ParameterSession to be set first.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI.HtmlControls;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Constants;
using Dalvato.Go.Business.Parameters;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Business.Presentation;

#endregion

namespace Dalvato.Go.Presentation.Web.Tools
{
    public partial class Parameters02Report : WebPage
    {
        /// <summary>
        /// Dictionary text ids passed to Translate for the report title and for three of the column
        /// headers.
        /// </summary>
        private const short TitleReportTextId = 30015;
        private const short MeasurementUnitTextId = 224;
        private const short MinTextId = 226;
        private const short MaxTextId = 227;
        private const short DefaultTextId = 214;

        protected override int BusinessFunctionId
        {
            get
            {
                return 4;
            }
        }

        #region Page Event Handlers

        /// <summary>
        /// The order matters: ParameterSession must be assigned before SetLabels runs, because
        /// SetLabels reads it without a null check.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Get the Parameter Session from the current Session
            ParameterSession = (DeviceParameterSession)Session["ParameterSession"];
            // On a null or empty session the page returns before anything is rendered, so the
            // literals stay empty and the null ParameterSession is never used.
            if (ParameterSession == null || ParameterSession.Parameters.Count == 0)
                return;            

            // Disabilita la viewstate
            EnableViewState = false;

            // Inizializza le labels
            SetLabels();
            RenderPrintButton();
            // Render della tabella
            RenderTable();
        }

        /// <summary>
        /// Sovrascrive il metodo astratto per l'inizializzazione delle entries grafiche.
        /// </summary>
        protected override void SetImages()
        {
            //No images

        }

        /// <summary>
        /// Sovrascrive il metodo astratto per l'inizializzazione delle entries di testo.
        /// </summary>
        protected override void SetLabels()
        {
            string title = Translate(TitleReportTextId);
            string address = string.Empty;
            string modelName = string.Empty;
            string longName = string.Empty;
            string addrLabel = Translate(DictionaryConstants.ADDRESS);
            string nameLabel = Translate(DictionaryConstants.NAME);
            string descLabel = Translate(DictionaryConstants.DESCRIPTION);

            // When Device is null, the address, model and name stay empty, so the header shows its
            // labels with blank values.
            if (ParameterSession.Device != null)
            {
                // Device values are HTML-encoded because they go into markup that is built by
                // hand. The model name is shown under the description label.
                address = HttpUtility.HtmlEncode(ParameterSession.Device.Coordinates.ToString());
                modelName = HttpUtility.HtmlEncode(ParameterSession.Device.ModelName);
                longName = HttpUtility.HtmlEncode(ParameterSession.Device.LongAlias);
            }

            litDeviceInformation.Text = string.Format("<div><h6><span>{0}</span></h6>{1}: {2} - {3}: {4} - {5}: {6}</div>",
                                                title,
                                                addrLabel,
                                                address,
                                                descLabel,
                                                modelName,
                                                nameLabel,
                                                longName
                                                );

        }

        /// <summary>
        /// Sovrascrive il metodo astratto per l'impostazione del titolo.
        /// </summary>
        protected override void SetTitle()
        {
        }

        #endregion

        #region Private DataMembers

        /// <summary>
        /// Set only in Page_Load and read by SetLabels during the same request.
        /// </summary>
        private DeviceParameterSession ParameterSession { get; set; }

        #endregion

        #region Private Methods
        private void RenderPrintButton()
        {
            // The void wrapper keeps the browser from navigating to the value that window.print
            // returns.
            litPrintButton.Text = string.Format("<a href=\"javascript:void(window.print());\" class=\"watPrint\">{0}</a>",Translate(DictionaryConstants.PRINT));
        }
        /// <summary>
        /// Render di una riga della tabella
        /// </summary>
        /// <param name="parameter">record dati di input</param>
        /// <param name="odd">booleano per alternaza di colore</param>
        /// <returns>stringa contenente il codice renderizzato</returns>
        private string RenderRow(DeviceParameterAbstractInstance parameter, bool odd)
        {
            string cssOdd = "";
            // Odd rows get the class "odd " and even rows " evn ". RenderTable passes the flag,
            // starting with true.
            if (odd == true)
            {
                cssOdd = "odd ";
            }
            else
            {
                cssOdd = " evn ";
            }

            // The row id adds "row" in front of this value. For example, parameter index 7 gives
            // the id "rowPar7".
            string id = string.Format("Par{0}", parameter.Index);
            string dscr = Translation.TranslatableDescription(CultureInfo, parameter.Description);
            string label = parameter.Label;
            // An explicit unit is translated. Without one, the formatter lists the units available
            // for the parameter.
            string um = parameter.MeasurementUnit != null ? Translate(parameter.MeasurementUnit) : ResourceFormatter.AvailableMeasurementUnits(CultureInfo, parameter);
            
            var numericOptions = ValuePresentationOptions.Numeric(CultureInfo);
            // Glyphs are turned off so the limits and values print as plain numbers.
            numericOptions.UseGlyphs = false;
            numericOptions.UseMetadataGlyphs = false;

            string valmin = ResourceFormatter.Value(parameter.AbstractLowerLimitValue, parameter.Device, numericOptions);
            // A named limit shows its label followed by the formatted value. For example, label
            // "Low" and value "5" give "Low (5)". An unnamed limit shows only the value.
            string llab = parameter.LowerLimitLabel ?? valmin;
            if (parameter.LowerLimitLabel != null)
                llab += String.Format(" ({0})", valmin);

            string valmax = ResourceFormatter.Value(parameter.AbstractHigherLimitValue, parameter.Device, numericOptions);
            string hlab = parameter.HigherLimitLabel ?? valmax;
            if (parameter.HigherLimitLabel != null)
                hlab += String.Format(" ({0})", valmax);

            string valnd, valdev;
            
            // Algorithm parameters show their raw XML default and last-read text, HTML-encoded.
            // All other parameters are formatted as numeric values.
            var parameterAsXml = parameter as AlgorithmParameter;
            if (parameterAsXml != null)
            {
                valnd = HttpUtility.HtmlEncode(parameterAsXml.XmlDefault);
                valdev = HttpUtility.HtmlEncode(parameterAsXml.XmlLastRead);
            }
            else
            {
                valnd = ResourceFormatter.Value(parameter.AbstractDefaultValue, parameter.Device, numericOptions);
                valdev = ResourceFormatter.Value(parameter.AbstractLastReadValue, parameter.Device, numericOptions);
            }


            // The seven cells follow the header order built in RenderTable: label, description,
            // unit, min, max, default, device value.
            return String.Format(@"<tr id=""row{0}"" class=""{1}"">
					<td>{2}</td>
					<td class=""sep"">{3}</td>
					<td>{4}</td>
					<td class=""valmin"">{5}</td>
					<td class=""valmax sep"">{6}</td>
					<td class=""valpre"">{7}</td>
					<td class=""valdev"">{8}</td>
				  </tr>", id, cssOdd, label, dscr, um, llab, hlab, valnd, valdev);
        }
        /// <summary>
        /// Render della tabella
        /// </summary>
        private void RenderTable()
        {
            string label = Translate(DictionaryConstants.LABEL);
            string description = Translate(DictionaryConstants.DESCRIPTION);
            string um = Translate(MeasurementUnitTextId);
            string min = Translate(MinTextId);
            string max = Translate(MaxTextId);
            string numdef = Translate(DefaultTextId,0); //set to default page size (do not use HTML encoding)
            string numread = Translate(DictionaryConstants.DEVICE);

            StringBuilder sb = new StringBuilder();

            // The header opens the tbody, and RenderTable closes it after the rows.
            sb.AppendFormat(@"<table class=""preformatted bluebased""><thead><tr>
								<th scope=""col"">{0}</th>
								<th scope=""col"">{1}</th>
								<th scope=""col"">{2}</th>
								<th scope=""col"">{3}</th>
								<th scope=""col"">{4}</th>
								<th scope=""col"">{5}</th>
								<th scope=""col"">{6}</th>
							  </tr></thead><tbody>", label, description, um, min, max, numdef, numread);

            // The row order is the order of this session list. Each entry becomes one row through
            // RenderRow.
            IList<DeviceParameterAbstractInstance> parameters = (List<DeviceParameterAbstractInstance>)Session["SelectedParameters"];
            bool odd = true;
            foreach (DeviceParameterAbstractInstance parameter in parameters)
            {
                sb.Append(RenderRow(parameter, odd));
                // Flipping the flag after each row alternates the odd and evn classes down the
                // table.
                odd = !odd;
            }

            sb.Append(@"</tbody></table>");

            // The whole table is built in memory and assigned to the literal in one step.
            litTable.Text = sb.ToString();
        }
        #endregion
    }
}
