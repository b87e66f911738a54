/*
 * Converts data values to and from text according to their DataValueType. FromText parses a string
 * and stores the result in a writable value. ToText renders a readable value as text and prefers a
 * lookup description when the value has one.
 */
namespace Dalvato.Go.DataAcquisition.Common
{
    using System;
    using System.Collections.Generic;

    using Dalvato.Go.BusinessObjects;
    using Dalvato.Go.Constants.Enums;
    using DataAcquisition.Common.Interfaces;

    /// <summary>
    /// Format a datavalue in a human readable format.
    /// </summary>
    public static class ValueFormatter
    {
        #region Methods

        public static bool FromText(IWritableDataValue dataValue, DataValueType valueType, string text)
        {
            try
            {
                // Parsing uses Convert with the current culture, so decimal and date formats
                // follow it. A value type outside the four cases leaves dataValue untouched and
                // still returns true.
                switch (valueType)
                {
                    case DataValueType.Boolean:
                        dataValue.SetValue(Convert.ToBoolean(text));
                        break;
                    case DataValueType.Numeric:
                        dataValue.SetValue(Convert.ToDecimal(text));
                        break;
                    case DataValueType.String:
                        dataValue.SetValue(text);
                        break;
                    case DataValueType.Time:
                        dataValue.SetValue(Convert.ToDateTime(text));
                        break;
                }

                return true;
            }
            catch
            {
                // Any exception from parsing or from SetValue becomes false. A parse failure
                // occurs before SetValue, so in that case dataValue keeps its earlier value.
                return false;
            }
        }

        public static string ToText(
            IReadableDataValue dataValue,
            DataValueType valueType,
            IDictionary<IReadableDataValue, TranslatableDescription> valueLookup = null)
        {
            object value = null;

            if (dataValue == null)
            {
                // A null value gives the same ERROR! text as an unhandled type or a null result.
                return "ERROR!";
            }

            // The lookup is probed with the data value itself as the key, so a match depends on
            // how that value implements Equals and GetHashCode.
            if (valueLookup != null && valueLookup.TryGetValue(dataValue, out TranslatableDescription translatableDescription))
            {
                string translatedText = translatableDescription.TranslationCode;
                if (translatableDescription.HasAccessory)
                {
                    // With an accessory the text is code, dash, accessory; for example, code X
                    // with accessory 3 gives X-3.
                    translatedText = $"{translatedText}-{translatableDescription.UntranslatedAccessory}";
                }

                return translatedText;
            }

            switch (valueType)
            {
                case DataValueType.Boolean:
                    value = dataValue.GetValue<bool>();
                    break;
                case DataValueType.Numeric:
                    value = dataValue.GetValue<decimal>();
                    break;
                case DataValueType.String:
                    value = dataValue.GetValue<string>();
                    break;
                case DataValueType.Time:
                    value = dataValue.GetValue<DateTime>();
                    break;
            }

            // An unhandled value type leaves value null, and a null string value does the same;
            // both yield ERROR!.
            return value?.ToString() ?? @"ERROR!";
        }

        #endregion
    }
}
