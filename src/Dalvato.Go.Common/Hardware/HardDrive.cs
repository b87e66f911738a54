/*
 * Plain settable holder for a drive's model, type and serial number strings.
 */
using System;
using System.Management;

namespace Dalvato.Go.Common.Hardware
{
    public class HardDrive
    {
        public String Model { get; set; }
        public String Type { get; set; }
        public String SerialNumber { get; set; }
    }
}
