/*
 * Shows a read-only summary of the archive settings. Page_Load sets the section labels, fetches
 * the settings-archive data once and passes its three parameter lists to Renderer.ParameterBox.
 * Each returned table fills one literal. There is no postback handling, so every request renders
 * the same way.
 */
namespace Dalvato.Go.Presentation.Web.Settings
{
    using System;
    using Dalvato.Go.Constants;
    using Backend.Shared.Dto;
    using Backend.Shared.Dto.ControllersDto;

    public partial class Archive_View : WebPage
    {
        protected override int BusinessFunctionId => 10;

        #region WebPage implementation

        public string RouteId => "archive-settings";

        protected void Page_Load(object sender, EventArgs e)
        {
            SetLabels();

            var dto = LoadData();

            RenderPage(dto);
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            ArchiveControlListTitle.InnerText = Translate(30063); // Control
            ArchiveManageListTitle.InnerText = Translate(DictionaryConstants.MANAGE);
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(30065)); // Archive
            PageTitle1.AddLevel(Translate(DictionaryConstants.SUMMARY));
        }
        #endregion

        #region Private
        private SettingsArchiveDto LoadData()
        {
            return Get<Dto<SettingsArchiveDto>>("settings-archive", "").Data.Result;
        }

        /// <summary>
        /// Both historical boxes get a translated caption and the manage box gets none. A null
        /// new-value title turns each box's third header into a non-breaking space. That column
        /// shows a value only where the new value differs from the current one.
        /// </summary>
        private void RenderPage(SettingsArchiveDto dto)
        {
            var parameterNameTitle = Translate(30108);
            var parameterValueTitle = Translate(30109);

            var historicalCaption = Translate(DictionaryConstants.DATA_ARCHIVE_HISTORICAL);
            var historicalQuickCaption = Translate(DictionaryConstants.DATA_ARCHIVE_HISTORICAL_QUICK);

            ArchiveControlTitle.Text = Renderer.ParameterBox(parameterNameTitle, parameterValueTitle, null, dto.HistoricalDataControl, historicalCaption);
            ArchiveControlHistoricalDataQuickTitle.Text = Renderer.ParameterBox(parameterNameTitle, parameterValueTitle, null, dto.HistoricalDataQuickControl, historicalQuickCaption);
            ArchiveManageTitle.Text = Renderer.ParameterBox(parameterNameTitle, parameterValueTitle, null, dto.DataManage);
        }
        #endregion

    }
}
