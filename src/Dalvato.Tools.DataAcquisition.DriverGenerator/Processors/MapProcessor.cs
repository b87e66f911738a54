/*
 * Parses a parameter map held as text into id-to-value pairs. ExtractValuesFromMap first gets the
 * map structure from the parameter-manager sheet through the base class and can force its type to
 * ControlloRemoto. It then skips text up to a line containing [Parameters] and splits each later
 * line at its first '=' into a decimal id and a value. In protection maps, ids listed in
 * ProtectionLinks carry a second value stored under the linked id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using App.DriverExport;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Translators;
using Dalvato.Go.DataAcquisition.Drivers;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    public class MapProcessor: MapBasedProcessor
    {
        /// <summary>
        /// Only lines after the first line containing this marker are parsed; the marker line
        /// itself is skipped.
        /// </summary>
        private const String PARAM = "[Parameters]";
        private const String EQUAL = "=";
        private const String HYPO = ";";
        /// <summary>
        /// Matches the -1 that IndexOf and LastIndexOf return when the text is absent.
        /// </summary>
        private const int POSITION_ERROR = -1;

        public MapProcessor()
            : base()
        {
        }

        /// <summary>
        /// Results are combined with &amp;=, so the text is scanned even when structure extraction
        /// fails, and allValues is always assigned.
        /// </summary>
        public Boolean ExtractValuesFromMap(ExcelSheet pmSheet, P0435Version p0435Version, String mapAsText, Boolean forceCRMap, Boolean fixTimeParametersMadness, out Dictionary<UInt32, String> allValues)
        {
            Boolean result = true;

            //Estrarre la mappa dei parametri
            MapStructure mapStructure = null;
            result &= this.GetMapStructure(pmSheet, p0435Version, fixTimeParametersMadness, out mapStructure);

            //Se la macrocategoria è forzata a ControlloRemoto perdiamo le informazioni su eventuali legami alle protezioni
            if ((forceCRMap) && (null != mapStructure))
            {
                // Set after extraction, so ExtractValueFromLine never takes the protection branch
                // and any relay part stays inside the single value.
                mapStructure.MapType = ParamManagerMapType.ControlloRemoto;
            }

            //Interpretare la mappa per estrarre i valori
            result &= this.ExtractValuesFromMap(mapAsText, mapStructure, out allValues);

            return result;
        }

        /// <summary>
        /// This processor does not run as a pipeline step; ExtractValuesFromMap is its entry point.
        /// </summary>
        public override Boolean Run(ref Dictionary<String, ExcelSheet> sheetCollection, ref Driver driver)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// A failing line adds a notification and clears the result, but scanning goes on, so every
        /// bad line gets reported.
        /// </summary>
        private Boolean ExtractValuesFromMap(String mapAsText, MapStructure mapStructure, out Dictionary<UInt32, String> allValues)
        {
            ////Definizione macchina a stati
            //0 - Ho trovato la marker di inizio [Parameters]
            //1 - Ho trovato una = oppure una ;            
            //Gestire \n anche da solo per compatibilità con dati preesistenti

            Boolean result = true;
            Boolean allParameterVariableHaveBeenFound = false;
            StringReader stringReader = null;
            allValues = new Dictionary<UInt32, String>();

            try
            {
                stringReader = new StringReader(mapAsText);
                String stringLine = null;

                while (null != (stringLine = stringReader.ReadLine()))
                {
                    if (!allParameterVariableHaveBeenFound)
                    {
                        allParameterVariableHaveBeenFound = stringLine.Contains(PARAM);
                    }
                    else
                    {
                        if (!ExtractValueFromLine(stringLine, mapStructure, allValues))
                        {
                            Error error = new Error(Error.Descriptions.VALUE_EXTRACTION_FROM_SINGLE_MAP_LINE_FAILED, new string[] { stringLine });
                            error.SheetName = String.Empty;
                            error.ColumnName = String.Empty;
                            error.RowName = String.Empty;
                            this.AddNotification(error);
                            result = false;
                        }
                    }
                }
            }
            catch
            {
                // An exception thrown while parsing ends the scan with false and adds no
                // notification; values already added stay in allValues.
                result = false;
            }
            finally
            {
                if (null != stringReader)
                {
                    stringReader.Close();
                }
            }

            return result;
        }

        private Boolean ExtractValueFromLine(String valueLine, MapStructure mapStructure, Dictionary<UInt32, String> allValues)
        {
            if (String.IsNullOrEmpty(valueLine))
            {
                return true;
            }

            Int32 indexOfValueDelimiter = valueLine.IndexOf(MapProcessor.EQUAL);

            // With '=' missing or last on the line there is no value text, so the line fails.
            if ((POSITION_ERROR == indexOfValueDelimiter) || (indexOfValueDelimiter == valueLine.Length - 1))
            {
                return false;
            }

            String idToken = valueLine.Substring(0, indexOfValueDelimiter);
            // The id is the text before the first '=' and must parse as an unsigned decimal, e.g.
            // "12=abc" gives id 12.
            UInt32? rawId = StringConversions.FromUnsignedDecimalToUInt32(idToken);

            if (null == rawId)
            {
                return false;
            }

            UInt32 id = rawId.Value;

            Pair<UInt32, String>[] allPairs;

            if ((ParamManagerMapType.Protezioni == mapStructure.MapType) && mapStructure.ProtectionLinks.ContainsKey(id))
            {
                // The last occurrence is used, so any earlier occurrence of this delimiter stays
                // inside the first value.
                Int32 indexOfRelayEvidenceDelimiter = valueLine.LastIndexOf(StringTable.ReadString(4519));

                if ((POSITION_ERROR == indexOfRelayEvidenceDelimiter) || (indexOfRelayEvidenceDelimiter == valueLine.Length - 1))
                {
                    return false;
                }

                // The first value runs from after '=' to just before the delimiter; the second
                // runs from after the delimiter position to the end and goes under the linked id.
                allPairs = new Pair<UInt32, String>[]
				{
					new Pair<UInt32,String>(id, valueLine.Substring(indexOfValueDelimiter+1, ((indexOfRelayEvidenceDelimiter-1)-indexOfValueDelimiter))),
					new Pair<UInt32,String>(mapStructure.ProtectionLinks[id], valueLine.Substring(indexOfRelayEvidenceDelimiter+1, ((valueLine.Length-1)-indexOfRelayEvidenceDelimiter)))
				};


            }
            else
            {
                // A length of (Length-1)-index takes the rest of the line: for "12=abc", index 2
                // and length 6 give Substring(3, 3), which is "abc".
                allPairs = new Pair<UInt32, String>[]
				{
					new Pair<UInt32,String>(id, valueLine.Substring(indexOfValueDelimiter+1, ((valueLine.Length-1)-indexOfValueDelimiter)))
				};
            }

            foreach (Pair<UInt32, String> pair in allPairs)
            {
                // A repeated id fails the line; pairs added before it, such as the first of a
                // protection pair, stay in the dictionary.
                if (allValues.ContainsKey(pair.FirstItem))
                {
                    return false;
                }

                allValues.Add(pair.FirstItem, pair.SecondItem);
            }

            return true;
        }
    }
}
