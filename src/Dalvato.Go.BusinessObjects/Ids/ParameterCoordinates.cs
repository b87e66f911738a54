/*
 * Identifies a named parameter on a device behind a network interface. The public constructors
 * fingerprint the label under kind character '1', so ElementCoordinates handles comparing, hashing
 * and display. Text enters through Parse, which splits on periods and returns null on any failure.
 * It can also enter through TryParse, which checks the text against a regular expression first and
 * hands only matching text to Parse.
 */
using System;
using System.Text.RegularExpressions;
using Dalvato.Go.Common.Interfaces;

namespace Dalvato.Go.BusinessObjects.Ids
{
    public sealed class ParameterCoordinates : ElementCoordinates, IDeepCloneable<ParameterCoordinates>, IEquatable<ParameterCoordinates>, IComparable<ParameterCoordinates>
    {
        #region Compiled Regular Expression(s)

        /// <summary>
        /// Accepts a decimal interface id, a period, and two numbers from 0 to 15 joined by a
        /// colon. A single digit may carry a leading zero, so "07" passes but "16" fails. Then
        /// comes another period and any label, including an empty one.
        /// </summary>
        private static readonly Regex ParameterCoordinatesPattern = new Regex(@"^\d+\.([1][0-5]|[0]?[\d]):([1][0-5]|[0]?[\d])\.(.*)$");

        #endregion

        #region Variable(s)

        public readonly string ParameterLabel;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Takes the interface id from the device coordinates' InterfaceCoordinates rather than
        /// from a separate argument.
        /// </summary>
        public ParameterCoordinates(DeviceCoordinates deviceCoordinates, string parameterLabel) : this(deviceCoordinates.InterfaceCoordinates.Id, deviceCoordinates.DeviceId, parameterLabel)
        {
        }

        public ParameterCoordinates(int networkInterfaceId, DeviceId deviceId, string parameterLabel) : base(networkInterfaceId, deviceId)
        {
            ParameterLabel = parameterLabel;
            // Padding makes short labels take eight characters in the key, so "Temp" becomes
            // "Temp____"; longer labels are kept whole. The unpadded label is used as the display
            // text.
            Fingerprint(ParameterLabel.PadRight(8, '_'), ParameterLabel);
        }

        #endregion

        #region Static Method(s)

        /// <summary>
        /// Only the first two periods divide fields, so "2.1:5.Set.Point" gives interface 2, device
        /// text "1:5" and label "Set.Point". Any exception, from null text, a missing period, a
        /// non-numeric interface or a failed device parse, yields null.
        /// </summary>
        public static ParameterCoordinates Parse(string text)
        {
            try
            {
                var first_period_index = text.IndexOf('.');
                var second_period_index = text.IndexOf('.', first_period_index + 1);
                var network_interface_id_text = text.Substring(0, first_period_index);
                var device_id_text = text.Substring(first_period_index + 1, second_period_index - first_period_index - 1);
                var parameter_label_text = text.Substring(second_period_index + 1);
                var network_interface_id = int.Parse(network_interface_id_text);
                var device_id = DeviceId.Parse(device_id_text);
                var parameter_label = parameter_label_text;
                return new ParameterCoordinates(network_interface_id, device_id, parameter_label);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Null or non-matching text returns null here without ever reaching Parse and its
        /// exception handling.
        /// </summary>
        public static ParameterCoordinates TryParse(string text)
        {
            if (text == null || !ParameterCoordinatesPattern.IsMatch(text)) return null;
            return Parse(text);
        }

        #endregion

        #region Method(s)

	    public int CompareTo(ParameterCoordinates other)
	    {
		    return base.CompareTo(other);
	    }

	    public ParameterCoordinates DeepClone()
	    {
		    // Copies the cached key fields rather than recomputing them. Only the device id is
		    // cloned; the label string is passed along as is.
		    return new ParameterCoordinates(NetworkInterfaceId, DeviceId.DeepClone(), ParameterLabel, _unique, _reversedUnique, _hashCode, _text);
	    }

	    public bool Equals(ParameterCoordinates other)
        {
            return base.Equals(other);
        }

        #endregion

        #region Propert(y/ies)

        protected override char KindOrdinal
        {
            get { return '1'; }
        }

        #endregion

	    #region Private constructors
	    private ParameterCoordinates(int networkInterfaceId, DeviceId deviceId, string parameterLabel, string unique, string reversedUnique, int hashCode, string text) : base(networkInterfaceId, deviceId)
	    {
		    ParameterLabel = parameterLabel;
		    _unique = unique;
		    _reversedUnique = reversedUnique;
		    _hashCode = hashCode;
		    _text = text;
	    }
	    #endregion
    }
}
