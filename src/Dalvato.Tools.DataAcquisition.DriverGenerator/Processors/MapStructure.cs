/*
 * Holder of a parsed map's structure: its type, links from a parameter id to its linked id, and
 * per-id VectorInfo arrays.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.DataAcquisition.Engine.Drivers;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    public class MapStructure
    {
        public Dictionary<UInt32, UInt32> ProtectionLinks { get; set; }
        public ParamManagerMapType MapType { get; set; }
        public Dictionary<UInt32, UInt32[]> VectorInfo { get; set; }
    }
}
