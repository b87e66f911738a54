using System;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Translators;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    public class MapStructureAnalyzerProcessor: MapBasedProcessor
    {
        public MapStructureAnalyzerProcessor() : base()
        {
        }

        /// <summary>
        /// Succeeds without doing anything unless structure analysis is forced in the
        /// configuration; the structure is checked and then thrown away.
        /// </summary>
        public override Boolean Run(ref System.Collections.Generic.Dictionary<String, Excel.ExcelSheet> sheetCollection, ref Driver driver)
        {
            Boolean fixTimeParametersMadness = false;

            //1. Controllo se devo forzare l'analisi
            if (!CompilerConfiguration.ForceParametersStructureAnalysis)
            {
                return true;
            }

            //2. Se devo controllo se c'è il flag per farlo anche in presenza di madonnine del cazzo :)
            if (CompilerConfiguration.FixTimeParametersMadness.HasValue)
            {
                fixTimeParametersMadness = CompilerConfiguration.FixTimeParametersMadness.Value;
            }

            //3. Ricavo il nome del foglio
            String sheetName = Dalvato.Tools.DataAcquisition.DriverGenerator.Common.P0435Translator.GetSheet(P0435Functions.SHEET_4_PARAM_MANAGER, this.P0435Version);

            //4. Se esiste il foglio
            if(!sheetCollection.ContainsKey(sheetName)){
                return false;
            }
            //5. Ricavo il foglio
            Excel.ExcelSheet pmSheet = sheetCollection[sheetName];

            //6. Analizzo la struttura delle mappe
            MapStructure mapStructure;
            return this.GetMapStructure(pmSheet, this.P0435Version, fixTimeParametersMadness, out mapStructure);
        }
    }
}
