/*
 * Declares delegate shapes and a code-carrying interface used as contracts; no implementation
 * appears here.
 */
using System.Collections.Generic;
namespace Dalvato.Tools.DataAcquisition.DriverGenerator
{
    #region DelegateTypes for driver IO

    /// <summary>
    /// A delegate used to create compact strings
    /// </summary>
    public delegate List<string> Stringer<T>(T item, string folder);

    public delegate List<string> PostStringer<T>(T item, int maximumCode);

    #endregion

    /// <summary>
    /// Both flags are ref, so a handler can set them for the caller to read after the call.
    /// </summary>
    public delegate void XmlHandler(System.Xml.XmlReader reader, ref bool hasErrors, ref bool breakCycle);
    
    public delegate bool Equalizer<T>(T first, T second);

    public interface ICode
    {
        /// <summary>
        /// Read-write, so implementers must allow the code to be reassigned.
        /// </summary>
        int Code
        {
            get;
            set;
        }
    }

    public delegate Dictionary<int, T> Provider<T>(RVDLegacy legacy);
}
