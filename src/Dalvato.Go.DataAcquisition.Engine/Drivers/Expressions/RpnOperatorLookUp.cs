/*
 * Parses the text of look-up style RPN operators into a default value and a two-row key/value
 * table, then lets subclasses decide what to do with each part. ConfigureFromString splits the
 * text on braces. It reads the piece before the opening brace as the default and the piece inside
 * as comma-separated key=value pairs. It passes the default to ManageDefaultValue before it parses
 * the table for ManageLookUpTable, and stops at the first failure. The Modbus holding-register
 * operator in the same file turns three extracted integers into a start address, a register count
 * and a mask.
 */
namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    using Conversion;

    using Dalvato.Go.BusinessObjects;
    using Dalvato.Go.Common.Helpers;

    using Dalvato.Go.Constants;
    using Dalvato.Go.Constants.Enums;

    using Dalvato.Go.DataAcquisition.Common;
    using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;
    using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
    using Dalvato.Go.DataAcquisition.Engine.DataModels;
    using Dalvato.Go.DataAcquisition.Engine.Binarization;

    [Serializable]
    [ArchiveType(15216)]
    [XmlInclude(typeof(RpnOperatorLookUp))]
    [XmlInclude(typeof(RpnOperatorInterpolation))]
    public abstract class RpnOperatorLookUpCore : RpnOperator
    {
        protected RpnOperatorLookUpCore()
        {
        }

        public override bool ConfigureFromString(string test)
        {
            // Exactly one brace pair is required, which gives three pieces: before, inside and
            // after. A missing or extra brace changes the count, and text after the closing brace
            // is never read.
            string[] splitBrackets = test.Split(new char[] { '{', '}' });

            if (splitBrackets.Length != 3)
            {
                // Missing { or }
                return false;
            }

            string _rpnValueDefault = splitBrackets[0];

            string[] pairsString = splitBrackets[1].Split(new char[] { ',' });

            // The default is handled first, so a rejected default stops configuration before the
            // table is parsed. A null from either parser is still passed to the Manage method,
            // which decides whether to accept it.
            if (!this.ManageDefaultValue(ParseRpnValueDefault(_rpnValueDefault)))
            {
                return false;
            }

            if (!this.ManageLookUpTable(ParseLookUpTable(pairsString)))
            {
                return false;
            }

            return true;
        }

        private static DataValue ParseRpnValueDefault(string test)
        {
            DataValue defaultValue;

            // An empty default (text starting directly with the opening brace) becomes the numeric
            // value 0.
            if (test.Length == 0)
            {
                // in the case of "{" with no value.
                defaultValue = new NumericDataValue(true, 0, NumericDataValueBinarySize.Default);
                ((NumericDataValue)defaultValue).SetValue(0m);
            }
            else if (test.EndsWith(EmbeddedStringTable.ReadString(6451)))
            {
                // Only the final character of the marker-terminated text is dropped before the
                // rest is parsed as an RpnValue.
                test = test.Remove(test.Length - 1, 1);

                RpnValue defaultValueRpnVal = new RpnValue();
                bool success = defaultValueRpnVal.ConfigureFromString(test);
                if (success)
                {
                    defaultValue = defaultValueRpnVal.DataValue;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                // Any other non-empty default is rejected with null.
                return null;
            }

            return defaultValue;
        }

        /// <summary>
        /// Builds two parallel arrays: index i of the first holds a numeric key and index i of the
        /// second holds its value. They are returned as a list of exactly two rows, keys first. Any
        /// unparsable key or value makes the whole table null.
        /// </summary>
        private static List<DataValue[]> ParseLookUpTable(string[] pairsString)
        {
            NumericDataValue[] xValue = new NumericDataValue[pairsString.Length];
            DataValue[] yValue = new DataValue[pairsString.Length];

            for (int i = 0; i < pairsString.Length; i++)
            {
                // Only the first two parts of the '=' split are read. "5" gives key 5 with value
                // 1, and "5=7" gives key 5 with the value RpnValue parses from "7".
                string[] keyValue = pairsString[i].Split(new char[] { '=' });
                // key
                NumericDataValue key = new NumericDataValue(true, 0, NumericDataValueBinarySize.Default);
                if (!key.ParseFromText(keyValue[0]))
                {
                    return null;
                }
                xValue[i] = key;
                // value
                DataValue value;
                if (keyValue.Length > 1)
                {
                    RpnValue valueRpnVal = new RpnValue();
                    RpnValue seg = valueRpnVal;

                    bool success = seg.ConfigureFromString(keyValue[1]);
                    if (success)
                    {
                        value = seg.DataValue;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    // A key written without '=' gets the value 1.
                    value = new NumericDataValue(true, 0, NumericDataValueBinarySize.Default);
                    value.SetValue(1m);
                }
                yValue[i] = value;
            }

            List<DataValue[]> outputTables = new List<DataValue[]>();
            // The key array is added as DataValue[] so both rows share the list's element type.
            DataValue[] x = xValue;
            outputTables.Add(x);
            outputTables.Add(yValue);

            return outputTables;
        }


        /// <summary>
        /// Each method returns false to make ConfigureFromString fail. ManageDefaultValue is called
        /// before ManageLookUpTable.
        /// </summary>
        protected abstract bool ManageDefaultValue(DataValue value);
        protected abstract bool ManageLookUpTable(List<DataValue[]> table);
    }


    [Serializable]
    [ArchiveType(15250)]
    public class RpnOperatorModbusH03AccessCoordinates : RpnOperatorAccessCoordinates
    {
        public RpnOperatorModbusH03AccessCoordinates() : base()
        {

        }

        public override bool ConfigureFromString(string test)
        {
            // Reset data
            _accessCoordinates = new AccessCoordinates();

            ModbusRegisterAddress_H06H03 memAddr = new ModbusRegisterAddress_H06H03();
            // Index 0 is read as the start address, index 1 as a byte count and index 2 as the
            // mask.
            uint[] intParams = ExtractCoordsFromString(test);
            if (intParams == null)
            {
                // Error during extraction of Access Coordinates
                return false;
            }
            // The cast to ushort keeps only the low 16 bits of the start address.
            memAddr.StartAddress = (ushort)intParams[0];

            // Number of registers = nbBytes / 2
            if (intParams[1] % 2 == 0)
            {
                // Each register holds two bytes, so the byte count must be even: 8 bytes give 4
                // registers, while 7 fails.
                memAddr.NumberOfRegisters = (ushort)(intParams[1] / 2);
            }
            else
            {
                return false;
            }
            _accessCoordinates.MemoryAddress = memAddr;

            // The result depends on AddMask accepting the third value.
            return AddMask(intParams[2], _accessCoordinates);
        }
    }
}
