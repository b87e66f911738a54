/*
 * Converts acquired values into LoggedValue records and turns stored records back into typed
 * values, driven by the resource's ValueType. ToLogged calls ComputeValue to split a reading into
 * a bounded decimal and a text fallback, then wraps flags and state in LoggedValueMetadata.
 * InferValue reads that pair back. Numbers outside the range set by LoggedValue's precision and
 * scale travel as invariant-culture text, and so do strings and dates.
 */
using Dalvato.Go.Business.Lean;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants.Enums;
using System;
using System.Globalization;

namespace Dalvato.Go.Persistence.Manager.Lean
{
    public static class LoggedValueConverter
    {
        #region Properties

        /// <summary>
        /// Parsed from invariant text whose integer part is "9".Multiply(9 - 3) and whose fraction
        /// is "9".Multiply(3); MinDecimal is its negation, so the range is symmetric about zero.
        /// </summary>
        private static decimal MaxDecimal { get; } = decimal.Parse($"{ "9".Multiply(LoggedValue.DecimalPrecision - LoggedValue.DecimalScale) }.{ "9".Multiply(LoggedValue.DecimalScale) }", CultureInfo.InvariantCulture);

        private static decimal MinDecimal { get; } = -MaxDecimal;

        #endregion Properties

        #region Methods

        #region Public Methods

        /// <summary>
        /// Reverses ComputeValue. Number takes the parsed text first, which ComputeValue writes
        /// only for an out-of-range number, and otherwise the decimal. Boolean is true only for a
        /// positive number. DateTime parses the text and gives null when it is missing or
        /// unparseable. String returns the text, and None and other types return the decimal.
        /// </summary>
        public static object InferValue(IGeneralResource resource, decimal? number, string extended)
        {
            switch (resource.ValueType)
            {
                case DataValueType.String:
                    return extended;

                case DataValueType.Number:
                    decimal d;

                    // decimal.TryParse here uses the invariant culture, as ComputeValue writes
                    // the text with the invariant culture.
                    if (extended != null && decimal.TryParse(extended, NumberStyles.Number, CultureInfo.InvariantCulture, out d))
                    {
                        return d;
                    }

                    return number;

                case DataValueType.Boolean:
                    // ComputeValue stores booleans as 1 or 0, so 1 reads back as true and 0 or
                    // null as false.
                    return number != null && number > 0;

                case DataValueType.DateTime:
                    DateTime result;

                    if (DateTime.TryParse(extended, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                    {
                        return result;
                    }
                    else
                    {
                        return null;
                    }

                case DataValueType.None:
                    return number;

                default:
                    return number;
            }
        }

        public static LoggedValue ToLogged(AcquiredValue v, DateTime timestamp, bool shortLived, bool isVariation)
        {
            // A null value, resource or coordinates yields null rather than a record, so the
            // result can be null.
            if (v?.Resource?.Coordinates == null)
            {
                return null;
            }

            var (value, extendedValue) = ComputeValue(v.Resource, v);

            return new LoggedValue()
            {
                Timestamp = timestamp,
                Coordinates = v.Resource?.Coordinates,

                // Compute one or both of the value and extended value based on the resource kind.

                Value = value,
                ExtendedValue = extendedValue,

                // Assemble the metadata.

                Metadata = new LoggedValueMetadata()
                {
                    Asterisk = v.Asterisk,
                    ShortLived = shortLived,
                    IsVariation = isVariation,
                    State = v.State
                }
            };
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Each case returns at most one non-null part: a number in range goes to the decimal,
        /// while an out-of-range number, a string or a date goes to the text.
        /// </summary>
        private static (decimal? Value, string ExtendedValue) ComputeValue(IGeneralResource resource, AcquiredValue acquired)
        {
            decimal d;

            switch (resource.ValueType)
            {
                case DataValueType.Number:
                    if (acquired.AsDecimal == null)
                    {
                        return (null, null);
                    }

                    d = acquired.AsDecimal.Value;

                    if (d.InBetween(MinDecimal, MaxDecimal))
                    {
                        // The actual value can be stored within the limits of DecimalPrecision and DecimalScale.

                        return (d, null);
                    }
                    else
                    {
                        // The actual value cannot be stored within the limits of DecimalPrecision and DecimalScale.

                        return (null, d.ToString(CultureInfo.InvariantCulture));
                    }

                case DataValueType.Boolean:
                    // For example, AsDecimal -7 stores 1 and AsDecimal 0 stores 0; AsBoolean is
                    // consulted only when AsDecimal is null.
                    if (acquired.AsDecimal != null)
                    {
                        // We 'trust' this value over the Boolean form
                        // because of the different ways that a Boolean
                        // might be expressed. Note that a non-Zero decimal
                        // is treated as True.

                        return (acquired.AsDecimal.Value != decimal.Zero ? 1 : 0, null);
                    }
                    else if (acquired.AsBoolean != null)
                    {
                        return (acquired.AsBoolean.Value ? 1 : 0, null);
                    }
                    else
                    {
                        return (null, null);
                    }

                case DataValueType.String:
                    return (null, acquired.AsString);

                case DataValueType.DateTime:
                    if (acquired.AsDateTime != null)
                    {
                        // The invariant culture's general format keeps whole seconds only, so any
                        // fraction of a second is lost; InferValue parses this text with the same
                        // culture.
                        return (null, acquired.AsDateTime.Value.ToString(CultureInfo.InvariantCulture));
                    }

                    // The original value was not a DateTime or we can't parse it.

                    return (null, null);

                case DataValueType.None:
                    return (null, null);

                default:
                    return (null, null);
            }
        }

        #endregion Private Methods

        #endregion Methods
    }
}
