using System;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using System.Globalization;

namespace Dalvato.Go.Presentation.Common
{
    /// <summary>
    /// Utility class to construct filenames required by Reports
    /// </summary>
    public static class FileNameFormatter
    {
        #region Public

        /// <summary>
        /// Returns history alarm filename for a CSV export
        /// </summary>
        /// <param name="cultureCode">The ISO code of the expected culture</param>
        /// <returns>The filename for a csv with the timestamp at the run time</returns>
        public static string GetHistoricalAlarmCsv(string cultureCode)
        {
            // Translated from an ISO culture code string, whereas the data exports take a
            // CultureInfo.
            string localizedKeyword = DictionaryConstants.ALARMS.Translate(cultureCode);
            // The whole joined name is cleaned, not just the timestamp, so invalid characters in
            // the plant name or the translated keyword also become dashes. Fields are joined with
            // underscores, so an underscore inside the plant name makes the parts ambiguous to
            // split.
            return (FileSystemHelper.EpurateCharacters(
                       string.Format("{0}_{1}_{2}.csv",
                                     GenericSettings.PlantName.Value,
                                     localizedKeyword,
                                     StringHelper.LexicographicTimestampFormat(DateTime.Now)), 
                       "-",
                       false));
        }

        /// <summary>
        /// Returns history data filename for a CSV export
        /// </summary>
        /// <param name="culture">CultureInfo of the expected culture</param>
        /// <returns>The filename for a csv with the timestamp at the run time</returns>
        public static string GetHistoricalDataCsv(CultureInfo culture)
        {
            string localizedKeyword = DictionaryConstants.DATA.Translate(culture);
            // Same layout as the alarm CSV; only the keyword differs.
            return (FileSystemHelper.EpurateCharacters(
                       string.Format("{0}_{1}_{2}.csv",
                                     GenericSettings.PlantName.Value,
                                     localizedKeyword,
                                     StringHelper.LexicographicTimestampFormat(DateTime.Now)), 
                       "-",
                       false));
        }

        /// <summary>
        /// Returns history data filename for a PDF export
        /// </summary>
        /// <param name="culture">CultureInfo of the expected culture</param>
        /// <returns>The filename for a pdf with the timestamp at the run time</returns>
        public static string GetHistoricalDataPdf(CultureInfo culture)
        {
            string localizedKeyword = DictionaryConstants.DATA.Translate(culture);
            // Shares the data keyword with the CSV export, so only the extension tells the two
            // names apart.
            return (FileSystemHelper.EpurateCharacters(
                       string.Format("{0}_{1}_{2}.pdf",
                                     GenericSettings.PlantName.Value,
                                     localizedKeyword,
                                     StringHelper.LexicographicTimestampFormat(DateTime.Now)), 
                       "-",
                       false));
        }
        #endregion
    }
}
