using Dalvato.Go.Constants;
using System;
using System.Linq;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Dictionary;

namespace Dalvato.Go.BusinessObjects.Settings.GenericSettings
{
    /// <summary>
    /// Library container for setting's specific validators.
    /// </summary>
    public static class Validators
    {
        /// <summary>
        /// Allowed variation aggregation intervals.
        /// </summary>
        internal static readonly TimeSpan[] AllowedVariationAggregations =
        {
            TimeSpan.FromSeconds(1),
            TimeSpan.FromSeconds(15),
            TimeSpan.FromSeconds(30),
            TimeSpan.FromMinutes(1),
        };

        #region Customized Validators Implementation

        /// <summary>
        /// Check that the port of the Get Value service is not equal to the one of the Data Transfer service.
        /// </summary>
        /// <param name="value">Inserted value.</param>
        /// <param name="cultureCode">The culture code to localize the error message.</param>
        /// <returns>An error message if the the constraint is violated, null otherwise.</returns>
        public static string DataTransferPullModeClashValidator(int value, string cultureCode)
        {
            // if there's not constraint infringement, abort right now
            if (value != GenericSettings.DataTransferPullModeServerPort.Value)
            {
                // A null result means no error for this constraint.
                return null;
            }

            // The clash is checked against the currently stored port, so editing both ports in one
            // step compares with the old value.
            return string.Format(
                DictionaryFacade.WithEntry(cultureCode, DictionaryConstants.ThisPortCannotBeEqualToTheDataTransferPortX),
                GenericSettings.DataTransferPullModeServerPort.Value);
        }

        /// <summary>
        /// Check that the port of the EWS web server is not equal to the one of the Internet Information Server (if active).
        /// </summary>
        /// <param name="value">Inserted value.</param>
        /// <param name="cultureCode">The culture code to localize the error message.</param>
        /// <returns>An error message if the the constraint is violated, null otherwise.</returns>
        public static string EwsHttpsPortClashValidator(int value, string cultureCode)
        {
            // if there's not constraint infringement, abort right now
            if (value != GenericSettings.EwsHttpsPort.Value)
            {
                return null;
            }

            return string.Format(
                DictionaryFacade.WithEntry(cultureCode, DictionaryConstants.ThisPortCannotBeEqualToTheEwsPortX),
                GenericSettings.EwsHttpsPort.Value);
        }

        /// <summary>
        /// Check that the given variation aggregation value is one of the allowed ones.
        /// </summary>
        /// <param name="value">Inserted value.</param>
        /// <param name="cultureCode">The culture code to localize the error message.</param>
        /// <returns>An error message if the the constraint is violated, null otherwise.</returns>
        public static string HistoricalVariationAggregationValidator(TimeSpan value, string cultureCode)
        {
            // Matching is exact on TimeSpan, so 60 seconds equals 1 minute but 14.5 seconds is
            // rejected.
            if (AllowedVariationAggregations.Contains(value))
            {
                return null;
            }

            // The message lists every allowed interval so the user can pick a valid one.
            return string.Format(
                DictionaryFacade.WithEntry(cultureCode, DictionaryConstants.AsynchronousDataAggregationIntervalMustBeOneOfTheseValues),
                AllowedVariationAggregations.Listing());
        }

        /// <summary>
        /// Check the server address has a valid custom format.
        /// <para>It currently always returns null because the IP addresses must not be checked anymore.</para>
        /// </summary>
        /// <param name="value">Inserted value.</param>
        /// <param name="cultureCode">The culture code to localize the error message.</param>
        /// <returns>An error message if the the constraint is violated, null otherwise.</returns>
        public static string ServerAddressValidator(string value, string cultureCode)
        {
            // Every address is accepted, whatever its format.
            return null;
        }

        /// <summary>
        /// Check that the port of the WebServer http is not equal to the one of the Internet Information Server (if active).
        /// </summary>
        /// <param name="value">Inserted value.</param>
        /// <param name="cultureCode">The culture code to localize the error message.</param>
        /// <returns>An error message if the the constraint is violated, null otherwise.</returns>
        public static string WebServerHttpClashValidator(int value, string cultureCode)
        {
            // if there's not constraint infringement, abort right now
            if (value != GenericSettings.WebServerPort.Value)
            {
                // Only equality is rejected; any other port value passes this validator.
                return null;
            }

            // The localized template receives the conflicting port as its single placeholder.
            return string.Format(
                DictionaryFacade.WithEntry(cultureCode, DictionaryConstants.ThisPortCannotBeEqualToTheWebServerHttpPortX),
                GenericSettings.WebServerPort.Value);
        }

        /// <summary>
        /// Check that the port of the WebServer https is not equal to the one of the Internet Information Server (if active).
        /// </summary>
        /// <param name="value">Inserted value.</param>
        /// <param name="cultureCode">The culture code to localize the error message.</param>
        /// <returns>An error message if the the constraint is violated, null otherwise.</returns>
        public static string WebServerHttpsClashValidator(int value, string cultureCode)
        {
            // if there's not constraint infringement, abort right now
            if (value != GenericSettings.WebServerHttpsPort.Value)
            {
                return null;
            }

            return string.Format(
                DictionaryFacade.WithEntry(cultureCode, DictionaryConstants.ThisPortCannotBeEqualToTheWebServerHttpsPortX),
                GenericSettings.WebServerHttpsPort.Value);
        }

        #endregion Customized Validators Implementation
    }
}
