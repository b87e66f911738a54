/*
 * Measurement-unit code strings; InvisibleMeasurementUnits groups several codes, one of which
 * equals MeasurementUnitFlag.
 */
using System;
using System.Collections.Generic;

namespace Dalvato.Go.Constants
{
    public static class P0435Constants
    {
        //-----------------------------------
        // Unit Constants
        //-----------------------------------
        public const String MeasurementUnitFlag = "VMU00021";
        public const String MeasurementUnitGigaBytes = "VMU00086";
        public const String MeasurementUnitPercent = "VMU00026";
        public const String MeasurementUnitSeconds = "VMU00017";
        /// <summary>
        /// Matching is by exact string; readonly fixes only the reference, so the list contents are
        /// shared by every user of this class.
        /// </summary>
        public static readonly List<String> InvisibleMeasurementUnits = new List<String> { "VMU00006", "VMU00020", "VMU00021", "VMU00032" };
    }
}
