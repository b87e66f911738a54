/*
 * Shows and saves a computer's plant name and date/time through the "computer" controller's
 * "information-general" REST action. Page_Load fetches the current settings, hooks the toolbar's
 * save button and fills the text boxes on first load only. On save, the box values go through
 * ReadAndCheckPostedData: digits are stripped out, parsed and clamped by PostedData.Normalize, and
 * the result is posted back. A failed check or a controller error is shown in GeneralMessage1. A
 * successful save reloads the fields from the response.
 */
using System;
using System.Linq;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.UC;

namespace Dalvato.Go.Presentation.Web.Computer
{
    using mUC = Dalvato.Go.Presentation.Web.UC;
    
    public class Information_General : WebPage
    {
        #region UC_PageElements
        protected mUC.ToolBar ToolBar1;
        protected Literal modalPopupCSSLink;
        protected mUC.GeneralMessage GeneralMessage1;
        protected mUC.GenericClientServerConnector GenericClientServerConnector1;
        protected Literal ComputerInfoTitle;
        protected Literal litPlantName;
        protected TextBox plantName;
        protected Literal litDate;
        protected TextBox year;
        protected TextBox month;
        protected TextBox day;
        protected Literal litTime;
        protected TextBox hour;
        protected TextBox minute;
        protected Literal litButtonClientDate;
        protected mUC.SubtabMenuComputerInfo SubtabComputerInfo1;
        protected mUC.PageTitle PageTitle1;
        #endregion UC_PageElements

        #region WebPage definition
        public string RouteId
        {
            get { return "computer-info"; }
        }

        /// <summary>
        /// Puts the given plant name in its box and fills the date and time boxes with the web
        /// server's local clock, not the device's, as unpadded numbers (e.g. 5 for May).
        /// </summary>
        private void LoadData(string genericSettingsPlantName)
        {
            plantName.Text = genericSettingsPlantName;
            var now = DateTime.Now;
            year.Text   = now.Year.ToString();
            month.Text  = now.Month.ToString();
            day.Text    = now.Day.ToString();
            hour.Text   = now.Hour.ToString();
            minute.Text = now.Minute.ToString();
        }

        /// <summary>
        /// The GET runs on every request, postbacks included, so the save handler and the script
        /// check below always see fresh settings.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            #region Get Server Data

            var restResult = Get<Dto<ComputerControllerInformationGeneralResponseDto>>(
                controller: "computer",
                action: "information-general");
            var dto = restResult.Data;

            #endregion

            #region WebPage events

            // The lambda captures this request's dto, so a save checks the year against the oldest
            // archive year fetched in the same postback.
            ToolBar1.ButtonClick += (clickSender, ea) => PageToolbar1_ButtonClick(clickSender, ea, dto.Result);

            #endregion

            SetLabels();

            #region Disable Controls opportunistically
            // NOTE: disable "set date/time" controls in the remote interface if disabled by user in the local one
            if (!dto.Result.GenericSettingsAllowSystemTimeChange)
                ClientScript.RegisterClientScriptBlock(
                    typeof(string),
                    "HideDataControls",
                    "<script language=\"javascript\">window.addEvent('domready', function(){ $$('.timeElement').forEach(function(entry){ entry.style.display = 'none' }); });</script>"
                    );
            #endregion /Disable Controls opportunistically

            // Only on first load: the save click is handled after Page_Load, and refilling the
            // boxes on a postback would replace the user's typed values before
            // ReadAndCheckPostedData reads them.
            if (!IsPostBack)
                LoadData(dto.GenericSettings.PlantName);
        }

        /// <summary>
        /// Acts only on the SavePage button. Nothing is posted if the check fails, because
        /// ReadAndCheckPostedData has already set the error message.
        /// </summary>
        private void PageToolbar1_ButtonClick(
            object sender,
            ToolbarEventArgs ea,
            ComputerControllerInformationGeneralResponseDto dto)
        {

            if (ea.ToolbarButtonType == ToolbarButtonType.SavePage)
            {
                var postedData = ReadAndCheckPostedData(dto.ArchiveManagerCurrentInfoOldestDataYear);
                if (postedData.HasValue)
                {
                    var request = new ComputerControllerInformationGeneralRequestDto()
                    {
                        PlantName = postedData.Value.PlantName,
                        Year = postedData.Value.Year,
                        Month = postedData.Value.Month,
                        Day = postedData.Value.Day,
                        Hour = postedData.Value.Hour,
                        Minute = postedData.Value.Minute,
                    };
                    var restResult = Post<
                        ComputerControllerInformationGeneralRequestDto,
                        ComputerControllerInformationGeneralResponseDto>(
                        data: request,
                        controller: "computer",
                        action: "information-general");
                    var responseDto = restResult.Data;
                    // On success the boxes are refilled with the plant name echoed by the
                    // controller and the current server time.
                    if (responseDto.IsError)
                        // Controller error.
                        GeneralMessage1.Text = responseDto.Message;
                    else
                        LoadData(responseDto.GenericSettings.PlantName);
                }
            }
        }

        /// <summary>
        /// Holds one parsed form submission. Fields stay zero until ReadAndCheckPostedData parses
        /// them.
        /// </summary>
        private struct PostedData
        {
            public int    Day;
            public int    Hour;
            public int    Minute;
            public int    Month;
            public string PlantName;
            public int    Year;

            /// <summary>
            /// Clamps each field into range rather than rejecting it. For example, Month 13 becomes
            /// 12, Minute 75 becomes 59, and a Year below the oldest archive year is raised to that
            /// year. Day is capped at 31 whatever the month.
            /// </summary>
            public void Normalize(int archiveManagerCurrentInfoOldestDataYear)
            {
                int Between(int value, int inclusiveMinimum, int inclusiveMaximum) =>
                    value < inclusiveMinimum
                        ? inclusiveMinimum
                        : value > inclusiveMaximum
                            ? inclusiveMaximum
                            : value;

                Year   = Between(Year,  (int) archiveManagerCurrentInfoOldestDataYear, DateTime.MaxValue.Year);
                Month  = Between(Month, 1,                                             12);
                Day    = Between(Day,   1,                                             31);
                Hour   = Between(Hour,  0,                                             23);
                Minute = Between(Minute,0,                                             59);
            }
        } // stuct PostedData

        /// <summary>
        /// Returns null, after setting the same translated message, when the plant name is empty or
        /// any date/time box fails to parse. Otherwise it returns the clamped values.
        /// </summary>
        private PostedData? ReadAndCheckPostedData(int archiveManagerCurrentInfoOldestDataYear)
        {
            var postedData = new PostedData()
            {
                PlantName = plantName.Text,
            };
            if (String.IsNullOrEmpty(postedData.PlantName))
            {
                GeneralMessage1.Text = Translate((short)30055);
                return null;   // No string for plant name
            }
            // A box left with no digits gives Int32.Parse an empty string, which throws
            // FormatException. A digit run too long for an int throws OverflowException. Both are
            // caught below.
            try
            {
                postedData.Year   = Int32.Parse(DigitsOnly(year.Text));
                postedData.Month  = Int32.Parse(DigitsOnly(month.Text));
                postedData.Day    = Int32.Parse(DigitsOnly(day.Text));
                postedData.Hour   = Int32.Parse(DigitsOnly(hour.Text));
                postedData.Minute = Int32.Parse(DigitsOnly(minute.Text));
                postedData.Normalize(archiveManagerCurrentInfoOldestDataYear);
            }
            catch (Exception)   // i.e. Int32's Parse exceptions
            {
                GeneralMessage1.Text = Translate((short)30055);
                return null;   // No or incorrect integer field
            }
            return postedData;
        }
        #endregion 

        #region Language

        protected override void SetImages()
        {
        }

        /// <summary>
        /// Translated texts are passed through SanitizationHelper before being written into
        /// Literals, because Literals emit their text as raw markup.
        /// </summary>
        protected override void SetLabels()
        {
            ComputerInfoTitle.Text = SanitizationHelper.Sanitize(Translate((short)207));

            litDate.Text = SanitizationHelper.Sanitize($"{Translate(DictionaryConstants.DATE)} ({Translate((short)30076)})");
            litTime.Text = $"{SanitizationHelper.Sanitize(Translate(DictionaryConstants.DATE_TIME))} ({Translate((short)30077)})";

            litPlantName.Text       = SanitizationHelper.Sanitize(Translate(DictionaryConstants.SITE));

            // The button is written as raw HTML so it carries the fixed id buttonClientDate. Only
            // its translated label is sanitized.
            litButtonClientDate.Text = string.Format("<input id=\"buttonClientDate\" value=\"{0}\" type=\"button\" />", SanitizationHelper.Sanitize(Translate((short)30088)));
        }

        protected override void SetTitle()
        {
           
            PageTitle1.AddLevel(Translate(DictionaryConstants.COMPUTER));
            PageTitle1.AddLevel(Translate(DictionaryConstants.INFORMATION));
            PageTitle1.AddLevel(Translate((short)207));
        }

        protected override int BusinessFunctionId => 6;
        #endregion Language

        #region Helpers
        /// <summary>
        /// Keeps digits only and treats null as empty, so "20a24" becomes "2024" and "-5" becomes
        /// "5". A negative value can therefore never reach Int32.Parse.
        /// </summary>
        private string DigitsOnly(string text)
        {
            return new String((text ?? "").Where(c => char.IsDigit(c)).ToArray());
        }


        #endregion
    }
}
