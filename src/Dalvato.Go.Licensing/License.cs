using System;
using System.IO;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Hardware;

namespace Dalvato.Go.Licensing
{
    /// <summary>
    /// The licence the licence starter works on: the working licence folder and file, a master
    /// licence file loaded to be turned into this machine's licence, and the hardware address a
    /// licence code is bound to. The licence code's format belongs to the licensing tool, whose
    /// repository is not part of this product (see CryptoHelper): without it no code is decoded
    /// nor composed, so no licence is ever taken as valid here.
    /// </summary>
    public class License
    {
        /// <summary>Name of the licence file.</summary>
        public const string Tlv5LicenseFile = "TLV5.LIC";

        /// <summary>The working licence folder (the one the permission side reads the licence from).</summary>
        public static string Tlv5WorkingPath => Path.Combine(Paths.BinFolder, "License");

        private string _masterCode;

        /// <summary>Reads a master licence file; false when it can't be read or is empty.</summary>
        public bool LoadMaster(string masterFilePath)
        {
            try
            {
                _masterCode = File.ReadAllText(masterFilePath).Trim();
            }
            catch (IOException)
            {
                _masterCode = null;
            }
            catch (UnauthorizedAccessException)
            {
                _masterCode = null;
            }
            return !string.IsNullOrEmpty(_masterCode);
        }

        /// <summary>
        /// The licence code composed from the loaded master for this machine; the composition
        /// is the licensing tool's, so this throws when asked.
        /// </summary>
        public string GetAsString(bool extended)
        {
            if (_masterCode == null)
                throw new InvalidOperationException("No master licence is loaded.");
            throw new InvalidOperationException("No licence repository is loaded.");
        }

        /// <summary>
        /// The hardware address a licence code is bound to; decoding it is the licensing tool's,
        /// so this throws when asked.
        /// </summary>
        public MACAddress GetMACFromExtendedCode(string extendedCode)
        {
            throw new InvalidOperationException("No licence repository is loaded.");
        }
    }
}
