/*
 * Lets a user write one set of parameter values, posted as a JSON list of label and input pairs in
 * "data", to many devices at once, then report the outcome. On the first request
 * SetCompatibilities decodes the labels, asks DeviceParameterSession which site devices support
 * all or some of them, and builds a grid of online compatible devices, flagging the partial ones;
 * LoadNetworksGrid then binds and configures that grid. When the WriteMulti toolbar button fires,
 * the handler collects the checked devices and writes the non-empty values in one batch. It puts
 * each device's outcome on its grid row, saves an HTML report to a fixed file and logs a trace
 * that RenderReport builds in the tracing field. _siteDto is shared across these steps:
 * SetCompatibilities must fill it before LoadNetworksGrid, or the grid falls back to the whole
 * site.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Business.Filters;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Parameters;
using Dalvato.Go.Business.Parameters.WriteReport;
using Dalvato.Go.Business.ScheduledActions.Actions;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Business;
using System.Text;
using System.IO;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Business.UserActivityLogging;

namespace Dalvato.Go.Presentation.Web.Tools
{
  using User = Dalvato.Go.Business.Users.User;

  public partial class Parameters02Popup : WebPage
  {
    /// <summary>
    /// Caps how many failed parameters are listed inline in a device's grid message; with 8
    /// failures, 5 lines are shown, followed by a link that counts the other 3.
    /// </summary>
    private const int MAX_TOOLTIP_ERRORS = 5;
    /// <summary>
    /// RenderReport fills this with the written parameters, the target devices and each failure,
    /// ending each section with "§"; the WriteMulti handler then passes it to UserAction.Trace.
    /// </summary>
    public StringBuilder tracing = new StringBuilder();    // Trace del report gestito da invocare in caso di OKK

    private const string PartiallyFilter = @"<table id=""sptFilterShow_chkParStates"">
                        <tr><td><input id=""sptFilterShow_chkDevComp"" name=""sptFilterShow_chkDevComp"" type=""checkbox"" checked=""checked"" /><label for=""sptFilterShow_chkDevComp""></label></td></tr>
              </table>";

    /// <summary>
    /// Holds one parameter whose write did not return Ok, linked to its device row so that its
    /// metadata can be looked up for the report.
    /// </summary>
    public class ExecutionReportParam
    {
      public ExecutionReportParam(ExecutionReportRow parent)
      {
        Parent = parent;
      }

      public ParameterWrite Parameter { get; set; }

      /// <summary>
      /// Looked up again on every access, through the parent row's device and the parameter label;
      /// RenderRow treats a null result as missing metadata and prints "---" placeholders.
      /// </summary>
      public DeviceParameterAbstractInstance ParameterInfo { get { return Parent.Device.GetParameter(Parameter.Label); } }

      public ParameterWritingResult ParameterWritingResult { get; set; }

      private ExecutionReportRow Parent { get; }

      /// <summary>
      /// Maps the write-report result onto the presentation enum one to one; there is no case for
      /// Ok, because only non-Ok results reach here, so Ok or any other unmapped value throws
      /// ArgumentOutOfRangeException.
      /// </summary>
      public void SetParameterWritingResult(Business.Parameters.WriteReport.ParameterWriteResultParameter result)
      {
        switch(result)
        {
          case Business.Parameters.WriteReport.ParameterWriteResultParameter.OKBeforeWrite: ParameterWritingResult = ParameterWritingResult.OKBeforeWrite; break;
          case Business.Parameters.WriteReport.ParameterWriteResultParameter.TimeoutResult: ParameterWritingResult = ParameterWritingResult.TimeoutResult; break;
          case Business.Parameters.WriteReport.ParameterWriteResultParameter.ThresholdMessage: ParameterWritingResult = ParameterWritingResult.ThresholdMessage; break;
          case Business.Parameters.WriteReport.ParameterWriteResultParameter.NotSupported: ParameterWritingResult = ParameterWritingResult.NotSupported; break;
          case Business.Parameters.WriteReport.ParameterWriteResultParameter.OkReadOnlyParameter: ParameterWritingResult = ParameterWritingResult.OKReadOnlyParameter; break;
          case Business.Parameters.WriteReport.ParameterWriteResultParameter.ReadOnly: ParameterWritingResult = ParameterWritingResult.IsReadOnly; break;
          default: throw new ArgumentOutOfRangeException("result");
        }
      }
    }

    /// <summary>
    /// Holds one device's entry in the report; its list starts empty, and rows that stay empty are
    /// skipped by RenderReport.
    /// </summary>
    public class ExecutionReportRow
    {
      public ExecutionReportRow()
      {
        ExecutionReportParams = new List<ExecutionReportParam>();
      }

      public IGeneralDevice Device { get; set; }

      public List<ExecutionReportParam> ExecutionReportParams { get; set; }
    }

    /// <summary>
    /// RenderReport sets this once any error table is written; it also decides whether the final
    /// trailing comma is trimmed from tracing.
    /// </summary>
    private bool _atLeastOneTable;  // se False scrivo Nessun parametro
    /// <summary>
    /// Raw JSON array of label and userInput pairs, filled by SetCompatibilities from the request
    /// or, failing that, from the session.
    /// </summary>
    private string _labelsUserValuesJson;
    /// <summary>
    /// Being an instance field, this lock only orders calls made on the same page object.
    /// </summary>
    readonly object _synch = new object();
    /// <summary>
    /// SetCompatibilities sets this to the filtered level-two grid; LoadNetworksGrid fetches the
    /// full site only when it is still null, and the WriteMulti handler stores results on its rows
    /// before rebinding.
    /// </summary>
    private NetworkGridSiteDTO _siteDto;

    /// <summary>
    /// Builds an h3 heading of the form "Address: a - Description: model - Name: alias"; with a
    /// null device the translated captions still appear, but with empty values.
    /// </summary>
    private string GetDeviceInfo(IGeneralDevice device)
    {
      string devAddress = string.Empty;
      string devDescription = string.Empty;
      string devName = string.Empty;
      string translatedAddress = Translate(DictionaryConstants.ADDRESS);
      string translatedName = Translate(DictionaryConstants.NAME);
      string translatedDescription = Translate(DictionaryConstants.DESCRIPTION);

      if(device != null)
      {
        devAddress = device.Coordinates.ToString();
        devDescription = device.ModelName;
        devName = device.LongAlias;
      }

      string deviceInfo = "<h3>"
                + translatedAddress + ": " + devAddress
                + " - " + translatedDescription + ": " + devDescription
                + " - " + translatedName + ": " + devName
                + "</h3>";
      return deviceInfo;
    }

    /// <summary>
    /// Binds the grid to _siteDto and switches on the level-one network columns and level-two
    /// device columns, including selection and command result.
    /// </summary>
    private void LoadNetworksGrid()
    {
      NetworkGridSettings settings = new NetworkGridSettings(false);
      if(_siteDto == null) _siteDto = NetworkGridProvider.GetSite(CultureInfo, true, GridLevel.Two);
      NetworksGrid1.Networks = _siteDto.Networks;
      // KeepPostedData is set only on postback, so the grid re-reads the posted level-two
      // selections then, and the first render starts with nothing checked.
      if(NetworksGrid1.KeepPostedData) NetworksGrid1.PostedData = NetworkGridControl.LoadPostedItems(Request, _siteDto.Networks, 2);
      NetworksGrid1.ShowLevel = VisibleLevel.OneTwo;
      NetworksGrid1.DisableDevicesWithoutParameters = true;
      NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
      NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Interface.ToString()].Visible = true;
      NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1License.ToString()].Visible = true;
      NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Port.ToString()].Visible = true;
      NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Profile.ToString()].Visible = true;
      NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Protocol.ToString()].Visible = true;
      NetworksGrid1.Level2.ColumnsDictionary[ColumnType.CommandSelect.ToString()].Visible = true;
      NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
      NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2CalculatedName.ToString()].Visible = true;
      NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2PhysicalShortName_aka_model.ToString()].Visible = true;
      NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2Address.ToString()].Visible = true;
      NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2CommandResult.ToString()].Visible = true;
    }

    protected internal override void OnInit(EventArgs e)
    {
      // Hides the master page's control before base initialization runs.
      Master.FindControl("ReactAppLegacy").Visible = false;
      base.OnInit(e);
      // Attached during init so that the toolbar click, raised later in postback processing,
      // reaches the handler.
      ToolBar1.ButtonClick += PageToolbar1_ButtonClick;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
      // On the first request the compatibilities are computed and the grid is bound; on postback
      // the grid is rebound only by the toolbar handler, after writing.
      if(!IsPostBack) { SetCompatibilities(); LoadNetworksGrid(); }
      else { NetworksGrid1.KeepPostedData = true; }
      // With ViewState off, the page state comes from the request and session on every round trip.
      EnableViewState = false;

      SetFilter();
      SetLabels();
    }

    private void PageToolbar1_ButtonClick(object sender, ToolbarEventArgs fea)
    {
      lock(_synch)
      {
        switch(fea.ToolbarButtonType)
        {
          case ToolbarButtonType.WriteMulti: // scrivi su tutti i devices checked i parametri caricati nel ReadMulti (parametri con valori non nulli)

            // A level-three snapshot is taken only to map checked grid ids to devices; a "chkdev_"
            // field is present in the form only for a checked box.
            _siteDto = NetworkGridProvider.GetSite(CultureInfo, true, GridLevel.Three);
            List<IGeneralDevice> selectedDevices = new List<IGeneralDevice>();     // device selezionati in base ai check
            foreach(NetworkGridNetworkDto networkDto in _siteDto.Networks)       // determina elenco device selezionati: non posso usare Coordinates
            {
              foreach(NetworkGridDeviceDTO devDTO in networkDto.Devices)
              {
                if (Request["chkdev_" + devDTO.Id] == null) continue;
                devDTO.CommandResult = null;
                // Resolves the live device from the supervisor by converting the grid id to
                // coordinates.
                IGeneralDevice dev = TheSupervisor.Instance.CurrentSite[NetworkGridProvider.ConvertToDeviceCoordinates(devDTO.Id)];
                selectedDevices.Add(dev);
              }
            }
            // Rebuilds _labelsUserValuesJson from the request, which the deserialize call below
            // depends on. It also resets _siteDto to the filtered grid that the result loop walks.
            // With no data it only shows its message, and nothing is written.
            SetCompatibilities();
            // Without data nothing is written; SetCompatibilities has already shown its message.
            if(string.IsNullOrEmpty(_labelsUserValuesJson)) break;

            // prima il json in labelUserValuesList
            List<LabelUserValueUpdate> labelUserValuesList = new JavaScriptSerializer().Deserialize<List<LabelUserValueUpdate>>(_labelsUserValuesJson);
            // poi nella dictionary da passare a WriteBatchParameters
            Dictionary<string, string> parametersDictionary = new Dictionary<string, string>();
            // A lowercased copy of the written values, so that result labels are matched
            // regardless of case: "SetPoint" and "setpoint" both find the key "setpoint". Two
            // labels that differ only in case make the Add below throw ArgumentException.
            Dictionary<string, string> lowerDictionary = new Dictionary<string, string>();
            foreach(LabelUserValueUpdate lab in labelUserValuesList)
            {
              // Inputs left empty are neither written nor reported. A label that appears twice
              // with a value makes Add throw ArgumentException.
              if (!string.IsNullOrEmpty(lab.userInput))
              {
                parametersDictionary.Add(lab.label, lab.userInput);
              }
            }
            // One batch call writes every parameter to every selected device; the results come
            // back grouped by device coordinates.
            ParameterMultipleDevicesWriteResult multipleResult = GeneralHierarchyHelper.WriteBatchParameters(selectedDevices, parametersDictionary, CultureInfo);

            // Crea elenco finale dei device scritti prendendo il risultato da multipleResult
            // HACK non uso TheBrowser.Devices.Network[xxx].Commands.LastWriteResult che è fragile
            foreach(KeyValuePair<string, string> pair in parametersDictionary)
            {
              lowerDictionary.Add(pair.Key.ToLower(), pair.Value);
            }
            List<ExecutionReportRow> reportdata = new List<ExecutionReportRow>();
            // Walks the filtered grid; a row that was not checked finds no matching device result,
            // so it gets no result and no report entry.
            foreach(NetworkGridNetworkDto networkDto in _siteDto.Networks)
            {
              foreach(NetworkGridDeviceDTO gridDevice in networkDto.Devices)
              {
                int warningsCount = 0;
                StringBuilder errorMessages = new StringBuilder();
                ExecutionReportRow executionReportRow = new ExecutionReportRow();

                // Resolved for every grid row, checked or not, before the result matching below.
                IGeneralDevice selectedDevice = TheSupervisor.Instance.CurrentSite[NetworkGridProvider.ConvertToDeviceCoordinates(gridDevice.Id)];
                executionReportRow.Device = selectedDevice;

                // trovo il deviceResult relativo al device in esame:
                foreach (ParameterDeviceResult deviceResult in multipleResult.DeviceResults.Where(d => d.DeviceCoordinates.ToString() == gridDevice.Coordinates.ToString()))
                {
                  // True only when the whole device reports AllOk; any other device result marks
                  // the row false.
                  gridDevice.CommandResult = deviceResult.DeviceResult == ParameterWriteResultDevice.AllOk ? true : false;  // imposta attributo nel Web network grid
                  // Every non-Ok parameter is counted and reported; looking up its value throws
                  // KeyNotFoundException if the result label matches no written label.
                  foreach (ParameterResult paramResult in deviceResult.ParameterResults.Where(e => e.Result != Business.Parameters.WriteReport.ParameterWriteResultParameter.Ok))
                  {
                    warningsCount++;
                    if (warningsCount <= MAX_TOOLTIP_ERRORS)
                    {
                      errorMessages.Append(Translate(DictionaryConstants.LABEL) + ": " + HttpUtility.HtmlEncode(paramResult.Label)
                                           + " | " + Translate(DictionaryConstants.VALUE) + ": " + HttpUtility.HtmlEncode(lowerDictionary[paramResult.Label.ToLower()])
                                           + " | " + Translate(DictionaryConstants.RESULT) + ": " + Translation.ParameterWritingResult(CultureInfo, paramResult.Result) + "<br/>");
                    }
                    ExecutionReportParam execworning = new ExecutionReportParam(executionReportRow)
                    {
                      Parameter = new ParameterWrite { Label = paramResult.Label, Value = lowerDictionary[paramResult.Label.ToLower()] }
                    };
                    execworning.SetParameterWritingResult(paramResult.Result);
                    executionReportRow.ExecutionReportParams.Add(execworning);
                  }
                  // With 7 failures, 5 are listed and the link text is built from the count 2.
                  if (warningsCount > MAX_TOOLTIP_ERRORS)
                  {
                    errorMessages.Append(string.Format("<a href='/Tools/ParametersWriteMultiLastReport02.aspx' target='_blank'>{0}</a>",
                                                       string.Format(Translate(DictionaryConstants.WRITE_PARAMETER_TOOLTIP_MORE), warningsCount - MAX_TOOLTIP_ERRORS)));
                  }
                  gridDevice.CommandExecutionMessage = errorMessages.ToString();
                  // Added once for each matching device result, even when it has no failures;
                  // RenderReport leaves such rows out.
                  reportdata.Add(executionReportRow);
                }
              }
            }
            string report = RenderReport(parametersDictionary, selectedDevices, reportdata);
            // Each run overwrites the same file, so only the latest report is kept.
            File.WriteAllText(Paths.LastMultiWriteReportFilePath, report);

            // The as cast yields null when the session holds no User.
            User user = Session["WebUser"] as User;
            UserAction.Instance.Trace(user, UserActivityLoggingType.ParametersWriting, UserActivityLoggingMessages.ParametersMultiWriting, tracing.ToString());

            // Rebinds the grid with the results and messages now stored on the _siteDto rows.
            LoadNetworksGrid();
            this.GeneralMessage1.Visible = false;
            break;
        }
      }
    }

    /// <summary>
    /// Renders the written parameters, the target devices and a failure table for each device,
    /// appending the same data to tracing as it goes; _atLeastOneTable drives the closing section.
    /// </summary>
    private string RenderReport(Dictionary<string, string> dictionary, List<IGeneralDevice> selectedDevices, List<ExecutionReportRow> report)
    {
      StringBuilder sb = new StringBuilder();
      sb.Append("<h1>" + this.Translate(DictionaryConstants.ACTION_DETAILS) + "<br></h1>");

      sb.Append("<h3>" + this.Translate(DictionaryConstants.WRITTEN_PARAMETERS) + "<br></h3>");
      sb.Append("<h5>");
      sb.Append("<table class=\"reportParam\">");
      int i = 0;
      foreach (KeyValuePair<string, string> k in dictionary)
      {
        // Eight parameters per table row: a row opens at indexes 0, 8, 16 and closes after 7, 15,
        // 23; with 10 entries a second row opens at index 8.
        if (i % 8 == 0) { sb.Append("<tr>"); }
        sb.Append("<td width=\"120px\">");
        sb.Append(HttpUtility.HtmlEncode(k.Key) + "<span style=\"font-weight:normal;\"> = " + HttpUtility.HtmlEncode(k.Value) + "</span>");
        tracing.Append("\t" + k.Key + "=" +k.Value+",");
        sb.Append("</td>");
        if ((i + 1) % 8 == 0) sb.Append("</tr>");
        i++;
      }
      // Drops the trailing comma only when something was appended; "§" then marks the end of the
      // section in the trace.
      if (i != 0) { tracing.Length -= 1; } //rimuovo l'ultima virgola;
      tracing.Append("§");
      sb.Append("</table>");
      sb.Append("<br></h5>");

      sb.Append("<h3>" + this.Translate(DictionaryConstants.ON_DEVICES) + "<br></h3>");
      sb.Append("<h5>");
      sb.Append("<table class=\"reportDev\">");
      i = 0;
      foreach (IGeneralDevice selectedDevice in selectedDevices)
      {
        // Four devices per table row, following the same open and close pattern as the parameter
        // table.
        if (i % 4 == 0) sb.Append("<tr>");
        sb.Append("<td width=\"240px\">");
        sb.Append(DeviceFormatter.Name(selectedDevice, NamingPriority.LongAliasThenLongName, true));
        tracing.Append("\t" + DeviceFormatter.Name(selectedDevice, NamingPriority.LongAliasThenLongName, true) + ",");
        sb.Append("</td>");
        if ((i + 1) % 4 == 0) sb.Append("</tr>");
        i++;
      }
      if (i != 0) { tracing.Length -= 1; } //rimuovo l'ultima virgola;
      tracing.Append("§");
      sb.Append("</table>");

      sb.Append("<br><br><hr></h5>");
      sb.Append("<h1>" + this.Translate(DictionaryConstants.ERRORS) + "<br></h1>");
      // Only devices with at least one failed parameter get a table.
      foreach (ExecutionReportRow executionReportRow in report.Where(r=>r.ExecutionReportParams.Count !=0 ))
      {
        sb.Append(GetDeviceInfo(executionReportRow.Device));
        string translatedLabel = Translate(DictionaryConstants.LABEL);
        string translatedDescription = Translate(DictionaryConstants.DESCRIPTION);
        string translatedType = Translate((short)224);
        string translatedRow = Translate((short)226);
        string translatedIndex = Translate((short)227);
        string translatedExtra = Translate((short)214, 0);
        string translatedDevice = Translate(DictionaryConstants.DEVICE);
        string translatedValue = Translate(DictionaryConstants.VALUE);
        string translatedResult = Translate(DictionaryConstants.RESULT);
        sb.Append(@"<table class=""preformatted bluebased""><thead><tr>
                                <th scope=""col"" width=50px>" + translatedLabel + @"</th>
                                <th scope=""col"" width=250px>" + translatedDescription + @"</th>
                                <th scope=""col"" width=50px>" + translatedType + @"</th>
                                <th scope=""col"" width=50px>" + translatedRow + @"</th>
                                <th scope=""col"" width=50px>" + translatedIndex + @"</th>
                                <th scope=""col"" width=50px>" + translatedValue + @"</th>
                                <th scope=""col"" width=150px>" + translatedResult + @"</th>
                              </tr></thead><tbody>");
        // Alternates the odd and evn row classes, restarting with odd in each device's table.
        bool odd = true;
        foreach (ExecutionReportParam executionReportParam in executionReportRow.ExecutionReportParams)
        {
          sb.Append(RenderRow(executionReportParam, odd));
          // The trace uses the system language culture, so the logged text does not depend on the
          // page user's language.
          tracing.Append("\t" + executionReportRow.Device.Coordinates + "." + executionReportParam.Parameter.Label + " " + Translation.ParameterWritingResult(GenericSettings.SystemLanguage.Culture, executionReportParam.ParameterWritingResult) + ",");
          odd = !odd;
        }
        sb.Append("</tbody></table>");
        _atLeastOneTable = true;
      }

      if (!_atLeastOneTable)
      {
        sb.Append("<h3>" + this.Translate(DictionaryConstants.NONE) + "<br></h3>");
      }
      else
      {
        // Each failure entry ends with a comma; only the final one is removed.
        tracing.Length -= 1; //ho scritto qualcosa nel report, rimuovo l'ultima virgola;
      }

      // DateTime.Now stamps the report in the server's local time.
      sb.Append("<br><br><h6>" + this.Translate(DictionaryConstants.OPERATION_DATE) + " " + DateTime.Now + "</h6>");
      string reportstr = sb.ToString();
      return reportstr;
    }

    /// <summary>
    /// Renders one table row for a failed parameter; every cell shows "---" until parameter
    /// metadata is found, and then the label comes from the metadata.
    /// </summary>
    private string RenderRow(ExecutionReportParam param, bool odd)
    {
      DeviceParameterAbstractInstance parameterInfo = param.ParameterInfo;
      String textDescription = "---";
      String rowNumber = "---";
      string measureUnit = "---";
      string parameterLabel = param.Parameter.Label;
      String minLimit = "---";
      String maxLimit = "---";

      if(parameterInfo != null)
      {
        // The row id takes the form "ParN", from the parameter's Index.
        rowNumber = string.Format("Par{0}", parameterInfo.Index);
        textDescription = Translation.TranslatableDescription(CultureInfo, parameterInfo.Description);
        parameterLabel = parameterInfo.Label;
        // When there is no single measurement unit, the units available for the parameter are
        // shown.
        measureUnit = parameterInfo.MeasurementUnit != null ? Translate(parameterInfo.MeasurementUnit) : ResourceFormatter.AvailableMeasurementUnits(CultureInfo, parameterInfo);
        // Numeric formatting with glyphs turned off keeps the limit text plain.
        ValuePresentationOptions options = ValuePresentationOptions.Numeric(CultureInfo); options.UseGlyphs = false; options.UseMetadataGlyphs = false;
        string lowerLimitStringValue = ResourceFormatter.Value(parameterInfo.AbstractLowerLimitValue, parameterInfo.Device, options);
        // A named limit is shown with its value in parentheses, so a label "High" with value 100
        // gives "High (100)"; without a label only the value is shown.
        minLimit = parameterInfo.LowerLimitLabel ?? lowerLimitStringValue;
        if(parameterInfo.LowerLimitLabel != null) minLimit = minLimit + " (" + lowerLimitStringValue + ")";
        string higherLimitStringValue = ResourceFormatter.Value(parameterInfo.AbstractHigherLimitValue, parameterInfo.Device, options);
        maxLimit = parameterInfo.HigherLimitLabel ?? higherLimitStringValue;
        if(parameterInfo.HigherLimitLabel != null) maxLimit = maxLimit + " (" + higherLimitStringValue + ")";
      }

      return
      @"<tr id=""row" + rowNumber + @""" class=""" + (odd ? @"odd " : " evn ") + @""">
                    <td>" + HttpUtility.HtmlEncode(parameterLabel) + @"</td>
                    <td class=""sep"">" + textDescription + @"</td>
                    <td>" + measureUnit + @"</td>
                    <td class=""valmin"">" + minLimit + @"</td>
                    <td class=""valmax sep"">" + maxLimit + @"</td>
                    <td class=""valdev"">" + HttpUtility.HtmlEncode(param.Parameter.Value) + @"</td>
                    <td class=""valdev"">" + Translation.ParameterWritingResult(CultureInfo, param.ParameterWritingResult) + @"</td>
                  </tr>";
    }

    /// <summary>
    /// Loads the label JSON, keeps it in the session, and rebuilds _siteDto as the grid of online
    /// devices that support any posted label, marking the partial matches.
    /// </summary>
    protected void SetCompatibilities()
    {
      List<IGeneralDevice> fullyCompatible;
      List<IGeneralDevice> partiallyCompatible;

      _labelsUserValuesJson = Request["data"] as string;
      // The session copy is used when the request carries no "data", as on a postback.
      if(string.IsNullOrEmpty(_labelsUserValuesJson) && Session["data"] != null) _labelsUserValuesJson = Session["data"].ToString();

      // With no data from either source, the message is shown and _siteDto is left unchanged.
      if(string.IsNullOrEmpty(_labelsUserValuesJson))
      {
        GeneralMessage1.Visible = true;
        GeneralMessage1.Text = "No devices found";
        return;
      }
      else
      {
        Session["data"] = _labelsUserValuesJson;
      }

      // Determina i devices completamente e parzialmente compatibili
      _labelsUserValuesJson = Request["data"] as string;
      // Label names are trimmed before the compatibility check.
      List<LabelUserValueUpdate> labelUserValuesList = new JavaScriptSerializer().Deserialize<List<LabelUserValueUpdate>>(_labelsUserValuesJson);
      List<string> labelUserValues = labelUserValuesList
                                     .Select(u => u.label.Trim())
                                     .ToList();
      // The check covers every device in the current site, not only the checked ones.
      ReadOnlyList<IGeneralDevice> selectedDevices = TheSupervisor.Instance.CurrentSite.Devices;
      (fullyCompatible, partiallyCompatible) = DeviceParameterSession.GetCompatibilities(selectedDevices, labelUserValues);

      // Unisce i devices completamente e parzialmente compatibili
      List<IGeneralDevice> compatible = fullyCompatible.ToList();
      // The grid filter accepts devices that match fully or partially.
      compatible.AddRange(partiallyCompatible);

      var onlineFilter = DeviceFilter.ONLINE;
      var fullyCompatibleFilter = new DeviceFilter(d => fullyCompatible.Contains(d));
      var partiallyCompatibleFilter = new DeviceFilter(d => partiallyCompatible.Contains(d));
      var compatibleFilter = new DeviceFilter(d => compatible.Contains(d));
      // Keeps only devices that are both online and compatible; HideEmptyItems drops networks with
      // none left.
      var settings = new NetworkGridSettings(false, filters: new ConfigurationFilter[] { onlineFilter, compatibleFilter });
      settings.HideEmptyItems = true;

      _siteDto = NetworkGridProvider.GetSite(CultureInfo, settings, GridLevel.Two);
      foreach(NetworkGridNetworkDto networkDto in _siteDto.Networks)
      {
        foreach(NetworkGridDeviceDTO gridDevice in networkDto.Devices)
        {
          // Evidenzio i device parzialmente compatibili
          foreach(IGeneralDevice selectedDevice in partiallyCompatible)
          {
            // Coordinates are compared by their string form to find partial matches and flag them
            // on the grid row.
            if(selectedDevice.Coordinates.ToString() == gridDevice.Coordinates.ToString())
            {
              gridDevice.IsPartiallyCompatible = true;
            }
          }
        }
      }
    }

    /// <summary>
    /// Runs on every load: it shows the device section, hides the others and sets the caption of
    /// the partial-compatibility label.
    /// </summary>
    protected void SetFilter()
    {
      lblFilterPartially.Text = Translate(DictionaryConstants.FULLY_COMPATIBLE);
      NetworkFilter1.DevicesSection.Visible = true;
      NetworkFilter1.DevicesSection.ColumnDescriptionPosition1Based = 4;
      NetworkFilter1.ResourcesSection.Visible = false;
      NetworkFilter1.MaintenanceSection.Visible = false;
      NetworkFilter1.AlarmsSection.Visible = false;
      NetworkFilter1.AlarmsSection.SleepingChecked = false;
      NetworkFilter1.VisualHelpersSection.Visible = false;
      NetworkFilter1.VisualHelpersSection.ShowAlarmsStatusLegend = true;
      NetworkFilter1.VisualHelpersSection.ShowElementStatusLegend = true;
      NetworkFilter1.VisualHelpersSection.ShowControllingStatusLegend = true;
    }

    protected override void SetImages() { }

    /// <summary>
    /// Sets the translated waiting message shown while an operation is in progress.
    /// </summary>
    protected override void SetLabels()
    {
      litWaitingMessage.Text = Translate(DictionaryConstants.OPERATION_IN_PROGRESS);
    }

    protected override void SetTitle() { }
  }
}
