/*
 * Shared base for processors that need the parameter map structure; it wraps MapStructureProcessor
 * so subclasses get the structure and its notifications in one call.
 */
using System;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Translators;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    public abstract class MapBasedProcessor: DriverBuilderProcessor
    {
        protected MapBasedProcessor()
            : base()
        {
        }

        /// <summary>
        /// Makes a new extractor per call and copies its notifications here even on failure;
        /// returns true only when a structure came back.
        /// </summary>
        protected Boolean GetMapStructure(ExcelSheet pmSheet, P0435Version p0435Version, Boolean fixTimeParametersMadness, out MapStructure mapStructure)
        {
            MapStructureProcessor mapStructureExtractor = new MapStructureProcessor();
            mapStructure = mapStructureExtractor.ExtractMapStructure(pmSheet, p0435Version, fixTimeParametersMadness);
            this.AddNotificationRange(mapStructureExtractor.NotificationList);
            return (null != mapStructure);
        }
    }
}
