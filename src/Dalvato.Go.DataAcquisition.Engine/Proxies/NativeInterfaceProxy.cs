/*
 * Wraps a NativeInterface so it can be archived through the serial interface proxy.
 */
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using System;

namespace Dalvato.Go.DataAcquisition.Engine.Proxies
{
    [Serializable]
    [ArchiveType(40004)]
    public class NativeInterfaceProxy : SerialInterfaceProxy
    {
        #region Constructor

        /// <summary>
        /// Creates a fresh default NativeInterface for the base class to wrap.
        /// </summary>
        public NativeInterfaceProxy()
            : base(new NativeInterface())
        {

        }

        public NativeInterfaceProxy(NativeInterface nativeInterface)
            : base(nativeInterface)
        {

        }

        #endregion
    }
}
