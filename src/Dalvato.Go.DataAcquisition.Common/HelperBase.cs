/*
 * Holds settable static encoder and decoder instances, and defines a NotImplementedException
 * subtype with a parameterless constructor.
 */
using System;

namespace Dalvato.Go.DataAcquisition.Common
{
    public static class DamRemoteHelpers
    {
        public static DamRemoteEncoder Encoder { get; set; }

        public static DamRemoteDecoder Decoder { get; set; }
    }

    public class IntentionallyNotImplementedException : NotImplementedException
    {
        public IntentionallyNotImplementedException()
        {
        }
    }
}
