/*
 * Identifies a command on a device reached through a network interface, adding a ResourceId to the
 * interface and device held by ElementCoordinates. The public constructor passes the command id's
 * Unique and ToString values to Fingerprint. From then on equality, ordering, hashing and display
 * all come from the base class's cached strings. The kind character '2' keeps command keys apart
 * from parameter keys built on the same device.
 */
using System;
using Dalvato.Go.Common.Interfaces;

namespace Dalvato.Go.BusinessObjects.Ids
{
    public class CommandCoordinates : ElementCoordinates, IDeepCloneable<CommandCoordinates>, IComparable<CommandCoordinates>, IEquatable<CommandCoordinates>
    {
        #region Fields

        public readonly ResourceId CommandId;

        #endregion

        #region Static Methods + Operators

        /// <summary>
        /// Splits the text on its first two periods. For "A.B.C.D" the interface text is "A", the
        /// device text is "B", and "C.D" goes whole to ResourceId.Parse. A missing period gives
        /// Substring a negative length and throws. Null text, a non-numeric interface or a failing
        /// inner parse also throw, and the catch turns every such exception into a null result.
        /// </summary>
        public static CommandCoordinates Parse(string text)
        {
            try
            {
                var first_period_index = text.IndexOf('.');
                var second_period_index = text.IndexOf('.', first_period_index + 1);
                var network_interface_id_text = text.Substring(0, first_period_index);
                var device_id_text = text.Substring(first_period_index + 1, second_period_index - first_period_index - 1);
                var command_id_text = text.Substring(second_period_index + 1);
                var network_interface_id = int.Parse(network_interface_id_text);
                var device_id = DeviceId.Parse(device_id_text);
                var command_id = ResourceId.Parse(command_id_text);
                return new CommandCoordinates(network_interface_id, device_id, command_id);
            }
            catch
            {
                return null;
            }
        }
        #endregion

        #region Constructor(s)

        public CommandCoordinates(int networkInterfaceId, DeviceId deviceId, ResourceId commandId) : base(networkInterfaceId, deviceId)
        {
            CommandId = commandId;
            Fingerprint(CommandId.Unique, CommandId.ToString());
        }

        #endregion

        #region Methods

	    public int CompareTo(CommandCoordinates other)
	    {
		    return base.CompareTo(other);
	    }

	    /// <summary>
	    /// Clones the device and command ids but passes the already computed key strings, hash and
	    /// text through the private constructor, so Fingerprint does not run again.
	    /// </summary>
	    public CommandCoordinates DeepClone()
	    {
		    return new CommandCoordinates(NetworkInterfaceId, DeviceId.DeepClone(), CommandId.DeepClone(), _unique, _reversedUnique, _hashCode, _text);
	    }

        public bool Equals(CommandCoordinates other)
        {
            return base.Equals(other);
        }

		#endregion


		#region Properties

	    protected override char KindOrdinal
	    {
		    get { return '2'; }
	    }

		#endregion

		#region Private Constructor(s)
		/// <summary>
		/// Takes the key strings, hash and text as given instead of calling Fingerprint, so they
		/// must already belong to these same ids. DeepClone is what calls it.
		/// </summary>
		private CommandCoordinates(int networkInterfaceId, DeviceId deviceId, ResourceId commandId, string unique, string reversedUnique, int hashCode, string text) : base(networkInterfaceId, deviceId)
	    {
		    CommandId = commandId;
		    _unique = unique;
		    _reversedUnique = reversedUnique;
		    _hashCode = hashCode;
		    _text = text;
	    }
		#endregion
    }
}
