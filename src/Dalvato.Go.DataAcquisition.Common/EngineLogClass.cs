/*
 * Defines bit flags for classes of engine log messages, so several classes can be combined with
 * bitwise OR and tested against a mask.
 */
namespace Dalvato.Go.DataAcquisition.Common
{
using System;

    /// <summary>
    /// The basic classes of the log we may be interested into
    /// </summary>
    [Flags]
    public enum EngineLogClass
    {
        None                = 0x0,
        Error               = 0x0000_0001,  // 1
        Warning             = 0x0000_0002,  // 2
        Communication       = 0x0000_0020,  // 32
        Exception           = 0x0000_0040,  // 64
        MissingCoding       = 0x0000_0080,  // 128
        Driver              = 0x0000_0100,  // 256
        File                = 0x0000_0200,  // 512
        MultiThreading      = 0x0000_0400,  // 1024
        Timings             = 0x0000_8000,  // 32768
        TODO                = 0x0001_0000,  // 65536
        SensibleInfo        = 0x0002_0000,  // 131072

        /// <summary>
        /// All ORs every named class except None, giving 0x0003_87E3; the bits 0x04 to 0x10 and
        /// 0x0800 to 0x4000 carry no class.
        /// </summary>
        All                 = Error | Warning | Communication | Exception | MissingCoding | TODO | MultiThreading |
                              Driver | File | SensibleInfo | Timings,

    }
}
