/*
 * RPN operator that pops one 16-bit numeric value, converts it with a fixed lookup or formula
 * chosen by an EWCM9000Tables selector, and pushes the 16-bit result. Setting TableInfo runs
 * configureSolver, whether through a constructor, the property or ConfigureFromString.
 * configureSolver picks an output format from the conversion bits and the first SOLVERS entry
 * whose flags match, then caches that entry's converter delegate and gas table. Solve hands the
 * popped operand to evaluate, which unpacks the raw bytes, calls the cached converter and repacks
 * the result. Gas conversions interpolate linearly between a gas table and TEMPERATURE_TABLE,
 * which share indexes; the two temperature conversions use fixed integer formulas.
 */
using Conversion;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.DataModels;

using System;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions
{
    [Serializable]
    [ArchiveType(15245)]
    public class RpnOperatorEWCM900Table : RpnOperator
    {
        #region Private fields
        /// <summary>
        /// Selector from which _solver, _gasTable and _outputFormat are derived; only this one is
        /// exposed as an archive property, and the other three are rebuilt from it on every
        /// assignment.
        /// </summary>
        private EWCM9000Tables _tableInfo;
        /// <summary>
        /// Table passed to the converter; null for the two temperature-only conversions and
        /// whenever no SOLVERS entry matched.
        /// </summary>
        private ushort[] _gasTable;
        /// <summary>
        /// Stays null when the conversion bits are not a single known conversion or no SOLVERS
        /// entry matches, and in that case evaluate returns null and Solve fails.
        /// </summary>
        private GasValueConverter _solver;
        /// <summary>
        /// Passed as the second argument of each NumericDataValue that evaluate builds; it is set
        /// from the conversion bits alone, even when no solver then matches.
        /// </summary>
        private sbyte _outputFormat;
        #endregion //Private fields

        #region Constructors
        /// <summary>
        /// Configures the solver at once, so an instance built with a matching selector is ready
        /// for Solve.
        /// </summary>
        public RpnOperatorEWCM900Table(EWCM9000Tables tableInfo)
            : base()
        {
            _tableInfo = tableInfo;
            configureSolver(tableInfo);
        }
        /// <summary>
        /// Delegates with EWCM9000Tables.None, so the solver state is whatever configureSolver
        /// derives from that value until TableInfo is set.
        /// </summary>
        public RpnOperatorEWCM900Table()
            : this(EWCM9000Tables.None) {}
        #endregion //Constructors

        #region Accessors
        [ArchiveProperty(TABLE_INFO_PID)]
        public EWCM9000Tables TableInfo
        {
            get { return _tableInfo; }
            // Each assignment re-runs configureSolver, which keeps the cached converter, table and
            // output format in step with the selector.
            set
            {
                _tableInfo = value;
                this.configureSolver(value);
            }
        }
        #endregion //Accessors

        /// <summary>
        /// Resets the cached converter and table first, so a selector that matches nothing keeps
        /// nothing from an earlier one. It proceeds only when the masked conversion bits equal
        /// exactly ToCelsius, ToFahrenheit or ToBar; any other combination hits the default branch
        /// and returns.
        /// </summary>
        private void configureSolver(EWCM9000Tables tableInfo)
        {
            _solver = null;
            _gasTable = null;

            switch (tableInfo & EWCM9000Tables.AllConversions)
            {
                case EWCM9000Tables.ToCelsius:
                    _outputFormat = -2;
                    break;

                case EWCM9000Tables.ToFahrenheit:
                    _outputFormat = -1;
                    break;

                case EWCM9000Tables.ToBar:
                    _outputFormat = -3;
                    break;

                default:
                    return;
            }

            // Drops any bits outside AllFlags before comparing with the SOLVERS keys.
            tableInfo &= EWCM9000Tables.AllFlags;

            // The first matching entry wins; for a combination absent from SOLVERS, _solver stays
            // null although _outputFormat has already been set.
            foreach (var solver in SOLVERS)
            {
                // Matching uses both the gas/temperature flags and the conversion bits, which
                // AllFlags holds, so gasToBar and gasToCelsius for the same gas are told apart.
                if ((solver.FirstItem & EWCM9000Tables.AllFlags) == tableInfo)
                {
                    _solver = solver.SecondItem;
                    _gasTable = solver.ThirdItem;
                    return;
                }
            }

            return;
        }

        /// <summary>
        /// Fails without pushing when the popped item is not a NumericDataValue or no converter is
        /// configured; the operand has already been popped in both cases. On success one converted
        /// value takes the operand's place on the stack.
        /// </summary>
        public override bool Solve(RpnItemStack stack, EWorkspace workspace)
        {
            NumericDataValue operand = stack.PopValue() as NumericDataValue;

            if (operand == null)
            {
                return false;
            }

            NumericDataValue output = evaluate(operand);

            if (output == null)
            {
                return false;
            }

            stack.Push(new RpnValue(output));

            return true;
        }

        #region Tables
        /// <summary>
        /// Temperature axis shared by all gas tables, kept in whole numbers that the converters
        /// scale by 100: entry i of a gas table pairs with entry i here. The values rise strictly,
        /// which both search loops rely on. The spacing is 10, then 2, then 4, then 8 at the top,
        /// so each segment has its own slope.
        /// </summary>
        private static readonly short[] TEMPERATURE_TABLE = {
            -100, -90, -80, -70, -60, -58, -56, -54, -52, -50,
             -48 , -46 , -44 , -42 , -40 , -38 , -36 , -34 , -32 , -30,
              -28 , -26 , -24 , -22 , -20 , -18 , -16 , -14 , -12 , -10,
               -8 ,  -6 ,  -4 ,  -2 ,    0 ,    2 ,    4 ,    6 ,    8 ,   10,
               12 ,  14 ,  16 ,  18 ,   20 ,   22 ,   24 ,   26 ,   28 ,   30,
               32 ,  34 ,  36 ,  38 ,   40 ,   44 ,   48 ,   52 ,   56 ,   60,
               64 ,  68 ,  72 ,  76 ,   80 ,   88
        };
        /// <summary>
        /// Pressure columns, one per gas, read as unsigned and rising. gasToBar indexes them with
        /// TEMPERATURE_TABLE's length, so each must be exactly that long.
        /// </summary>
        private static readonly ushort[] R717 = {
                 0,    40,  60,  110,   219,   249,  283,   321,  362,   408,  459,
               515,   576,   644,   717,   797,   885,   980,  1083,  1195,  1315,
              1446,  1587,  1738,  1901,  2076,  2263,  2464,  2679,  2908,  3152,
              3412,  3688,  3982,  4294,  4625,  4975,  5345,  5737,  6150,  6586,
              7046,  7530,  8039,  8574,  9136,  9725, 10340, 10990, 11670, 12380,
             13120, 13900, 14700, 15550, 17350, 19300, 21410, 23690, 26140, 28780,
             31620, 34660, 37920, 41400, 49070
        };
        private static readonly ushort[] R134A = {
                   0,    20,   41,   122,    163,  185,   209,   236,   266,   299,  335,
                 374,   418,   465,   516,    572,  633,   699,   770,   848,   931, 1020,
                1116,  1220,  1330,  1449,   1575, 1711,  1855,  2008,  2171,  2344, 2528,
                2723,  2929,  3147,  3377,   3620, 3876,  4146,  4430,  4728,  5042, 5371,
                5716,  6077,  6456,  6852,   7266, 7698,  8150,  8622,  9113,  9626, 10160,
               11294, 12521, 13846, 15274,  16811,18463, 20236, 22137, 24173, 26353, 31177
        };
        private static readonly ushort[] R22 = {
                   0,    49,   105,   205,   375,   420, 469, 522, 580, 644,   713,
                 787,   868,   955,  1049,  1151, 1259, 1376, 1501, 1635, 1778, 1930,
                2092,  2265,  2448,  2643, 2849, 3068, 3299, 3543, 3801, 4072, 4358,
                4659,  4976,  5308,  5657, 6023, 6406, 6807, 7226, 7665, 8123, 8601,
                9099,  9619, 10160, 10723, 11309,11919,12552,13210,13892,14601,15335,
               16885, 18548, 20328, 22232, 24266,26435,28747,31210,33832,36623,42763
        };
        private static readonly ushort[] R502 = {
                 0,    72,  146,  276,  487,  542,  602,   667,   738,   814,   897,
               986,  1082,  1185, 1296, 1415, 1543, 1679,  1824,  1979,  2143,  2318,
              2504,  2701,  2910, 3131, 3364, 3610, 3870,  4143,  4430,  4733,  5050,
              5383,  5731,  6096, 6479, 6878, 7295, 7731,  8185,  8658,  9151,  9663,
             10197, 10751, 11327,11925,12546,13189,13856, 14547, 15262, 16003, 16770,
             18383, 20107, 21949,23915,26014,28256,30654, 33227, 35998, 39004, 45000
        };
        private static readonly ushort[] R404A = {
                 0,   112,  224,   336,     448,  509,   570,  634,  704,   781,   865,
               957,  1063, 1178,  1293,    1408, 1530,  1681, 1833, 1985,  2164,  2345,
              2533,  2750, 2967,  3207,    3451, 3716,  3986, 4279, 4583,  4917,  5259,
              5620,  5980, 6380,  6804,    7239, 7690,  8175, 8675, 9194,  9889, 10470,
             11062, 11687,12333, 13000,  13690,14407,  15160,15960,16760, 17608, 18478,
             20333, 22263,24389, 26611,  29000,31500,  34000,37000,39667, 42333, 45000
        };
        #endregion //Tables

        #region Solvers
        /// <summary>
        /// Each key pairs a gas or Temperature flag with one conversion bit. Its value is the
        /// converter plus the table it is given, which is null for the two formula conversions
        /// because they ignore it.
        /// </summary>
        static readonly Tern<EWCM9000Tables, GasValueConverter, ushort[]>[] SOLVERS = new Tern<EWCM9000Tables, GasValueConverter, ushort[]>[]
        {
            new Tern<EWCM9000Tables, GasValueConverter, ushort[]>(EWCM9000Tables.Temperature | EWCM9000Tables.ToCelsius, toCelsius, null),
            new Tern<EWCM9000Tables, GasValueConverter, ushort[]>(EWCM9000Tables.Temperature | EWCM9000Tables.ToFahrenheit, toFahrenheit, null),

            new Tern<EWCM9000Tables, GasValueConverter, ushort[]>(EWCM9000Tables.R22 | EWCM9000Tables.ToBar, gasToBar, R22),
            new Tern<EWCM9000Tables, GasValueConverter, ushort[]>(EWCM9000Tables.R134A | EWCM9000Tables.ToBar, gasToBar, R134A),
            new Tern<EWCM9000Tables, GasValueConverter, ushort[]>(EWCM9000Tables.R404A| EWCM9000Tables.ToBar, gasToBar, R404A),
            new Tern<EWCM9000Tables, GasValueConverter, ushort[]>(EWCM9000Tables.R502 | EWCM9000Tables.ToBar, gasToBar, R502),
            new Tern<EWCM9000Tables, GasValueConverter, ushort[]>(EWCM9000Tables.R717 | EWCM9000Tables.ToBar, gasToBar, R717),

            new Tern<EWCM9000Tables, GasValueConverter, ushort[]>(EWCM9000Tables.R22 | EWCM9000Tables.ToCelsius, gasToCelsius, R22),
            new Tern<EWCM9000Tables, GasValueConverter, ushort[]>(EWCM9000Tables.R134A | EWCM9000Tables.ToCelsius, gasToCelsius, R134A),
            new Tern<EWCM9000Tables, GasValueConverter, ushort[]>(EWCM9000Tables.R404A | EWCM9000Tables.ToCelsius, gasToCelsius, R404A),
            new Tern<EWCM9000Tables, GasValueConverter, ushort[]>(EWCM9000Tables.R502 | EWCM9000Tables.ToCelsius, gasToCelsius, R502),
            new Tern<EWCM9000Tables, GasValueConverter, ushort[]>(EWCM9000Tables.R717 | EWCM9000Tables.ToCelsius, gasToCelsius, R717),
        };
        #endregion //Solvers

        #region Unserializable attributes
        /// <summary>
        /// Labels accepted by ConfigureFromString, each wrapped as Tab(label) before comparison.
        /// </summary>
        static readonly Pair<string, EWCM9000Tables>[] STRING_MAPPING =
        {
            new Pair<string, EWCM9000Tables>("ºF", EWCM9000Tables.Temperature | EWCM9000Tables.ToFahrenheit),
            new Pair<string, EWCM9000Tables>("ºC", EWCM9000Tables.Temperature | EWCM9000Tables.ToCelsius),
            new Pair<string, EWCM9000Tables>("R22 bar", EWCM9000Tables.R22 | EWCM9000Tables.ToBar),
            new Pair<string, EWCM9000Tables>("R22 ºC", EWCM9000Tables.R22 | EWCM9000Tables.ToCelsius),
            new Pair<string, EWCM9000Tables>("R134A bar", EWCM9000Tables.R134A | EWCM9000Tables.ToBar),
            new Pair<string, EWCM9000Tables>("R134A ºC", EWCM9000Tables.R134A | EWCM9000Tables.ToCelsius),
            new Pair<string, EWCM9000Tables>("R404A bar", EWCM9000Tables.R404A | EWCM9000Tables.ToBar),
            new Pair<string, EWCM9000Tables>("R404A ºC", EWCM9000Tables.R404A | EWCM9000Tables.ToCelsius),
            new Pair<string, EWCM9000Tables>("R502 bar", EWCM9000Tables.R502 | EWCM9000Tables.ToBar),
            new Pair<string, EWCM9000Tables>("R502 ºC", EWCM9000Tables.R502 | EWCM9000Tables.ToCelsius),
            new Pair<string, EWCM9000Tables>("R717 bar", EWCM9000Tables.R717 | EWCM9000Tables.ToBar),
            new Pair<string, EWCM9000Tables>("R717 ºC", EWCM9000Tables.R717 | EWCM9000Tables.ToCelsius),
        };
        /// <summary>
        /// Archive id under which TableInfo is stored.
        /// </summary>
        const uint TABLE_INFO_PID = 1;

        /// <summary>
        /// Only the text before the first comma is matched, and only exactly. For "Tab(R22 bar),x"
        /// the first field equals the built target, so TableInfo becomes R22 | ToBar and the solver
        /// is rebuilt. A field with no match returns false and keeps the current configuration, and
        /// a null string throws from Split.
        /// </summary>
        public override bool ConfigureFromString(string test)
        {
            string[] s = test.Split(',');

            foreach (var mapping in STRING_MAPPING)
            {
                string target = "Tab(" + mapping.FirstItem + ")";

                if (s[0] == target)
                {
                    TableInfo = mapping.SecondItem;

                    return true;
                }
            }

            return false;
        }

        #endregion //Unserializable attributes

        #region Implementation
        /// <summary>
        /// Reads the operand as a little-endian 16-bit word, RawBytes[0] low and RawBytes[1] high,
        /// so bytes {0x34, 0x12} give 0x1234, and hands it to the converter as a signed short. The
        /// operand needs at least two raw bytes. The short result is written back in the same byte
        /// order into a new 16-bit value with the configured output format.
        /// </summary>
        private NumericDataValue evaluate(NumericDataValue value)
        {
            if (_solver == null)
            {
                return null;
            }

            byte[] rawValue = value.RawBytes;
            ushort shortValue = rawValue[1];

            shortValue <<= 8;
            shortValue += rawValue[0];

            ushort result = (ushort)_solver(unchecked((short)shortValue), _gasTable);
            NumericDataValue output = new NumericDataValue(true, _outputFormat, 16);

            rawValue = new byte[2];
            
            rawValue[0] = (byte)(result & byte.MaxValue);
            rawValue[1] = (byte)(result >> 8);

            output.RawBytes = rawValue;

            return output;
        }

        /// <summary>
        /// Converts a pressure into a temperature in hundredths. It finds the gas-table segment
        /// holding the pressure and interpolates linearly with a fixed-point slope scaled by
        /// 0xFFFF. With R717 and 433: that value lies between 408 (index 9, -50) and 459 (index 10,
        /// -48), so the slope is 2 * 0xFFFF / 51 = 2570. The offset is 25 * 2570 = 64250; adding
        /// -50 * 0xFFFF gives -3212500, and times 100 divided by 0xFFFF gives -4901.
        /// </summary>
        private static short gasToCelsius(short value, ushort[] table)
        {
            short rv;
            byte len = (byte)table.Length;

            // The pressure is unsigned, so the range checks read it as such. A pressure below the
            // first table entry maps to the first temperature, and one above the last entry maps
            // to the last, in hundredths as the interpolated results are.
            if ((ushort)value < table[0])
            {
                rv = (short)(TEMPERATURE_TABLE[0] * 100);
            }
            else if ((ushort)value > table[len - 1])
            {
                rv = (short)(TEMPERATURE_TABLE[len - 1] * 100);
            }
            else
            {
                unchecked
                {
                    // After the range checks a set sign bit means a pressure above 0x7FFF within
                    // the table range, so it is clamped to 0x7FFF before the table search.
                    if ((value & (1 << 15)) != 0)
                    {
                        value = 0x7FFF;
                    }
                }

                byte idx = 0;

                // Stops at the last entry not above the value, so idx is the lower end of its
                // segment; the idx < len - 1 bound keeps idx + 1 in range.
                while ((idx < len - 1) && (table[idx + 1] <= value))
                {
                    ++idx;
                }

                int integerPart;

                // An exact hit such as 408 in R717 returns -5000 directly, and never reads idx +
                // 1, which matters when the value equals the last entry.
                if (value == table[idx])
                {
                    integerPart = (int)getTempFromIndex(idx);
                    integerPart *= 100;
                }
                else
                {
                    int divisor;

                    unchecked
                    {
                        int xDelta = table[idx + 1] - table[idx];

                        if ((xDelta & (1 << 15)) != 0)
                        {
                            xDelta |= (int)0xFFFF0000;
                        }

                        // At this point divisor holds the temperature step times 0xFFFF divided by
                        // the pressure step, a fixed-point slope; after that it is reused for the
                        // lower temperature.
                        divisor = getTempFromIndex((byte)(idx + 1)) - getTempFromIndex(idx);
                        divisor *= 0xFFFF;
                        divisor /= xDelta;

                        integerPart = divisor * value;
                        integerPart -= divisor * table[idx];
                        divisor = getTempFromIndex(idx);
                    }

                    // Adds the lower temperature in the same fixed-point scale, then converts to
                    // hundredths; integer division truncates toward zero.
                    integerPart += divisor * 0xFFFF;
                    integerPart *= 100;
                    integerPart /= 0xFFFF;
                }

                rv = (short)integerPart;
            }

            return rv;
        }

        /// <summary>
        /// Inverse of gasToCelsius: takes a temperature in hundredths and interpolates the gas
        /// table between the two surrounding TEMPERATURE_TABLE entries. Inputs above 8800 or below
        /// -10000 take the last or first table entry. With R717 at -4900, idx is 9 (-50 to -48) and
        /// the slope is (459 - 408) * 0xFFFF / 200 = 16711. The offset is (-4900 + 5000) * 16711 =
        /// 1671100; adding 408 * 0xFFFF and dividing by 0xFFFF gives 433.
        /// </summary>
        private static short gasToBar(short value, ushort[] table)
        {
            int len = TEMPERATURE_TABLE.Length;
            int integerPart;
            short rv;

            if (value > getTempFromIndex((byte)(len - 1)) * 100)
            {
                integerPart = table[len - 1];
            }
            else if (value < getTempFromIndex((byte)(0)) * 100)
            {
                integerPart = table[0];
            }
            else
            {
                byte idx = 0;

                // The len - 2 bound keeps idx + 1 valid, so exactly 8800 interpolates at the far
                // end of the last segment rather than indexing past it.
                while ((idx < len - 2) && (value >= getTempFromIndex((byte)(idx + 1)) * 100))
                {
                    ++idx;
                }

                int divisor = (table[idx + 1] - table[idx]) * 0xFFFF;

                integerPart = (getTempFromIndex((byte)(idx + 1)) - getTempFromIndex(idx)) * 100;
                divisor /= integerPart;

                integerPart = value;

                unchecked
                {
                    if ((value & (1 << 15)) != 0)
                    {
                        integerPart |= (int)0xFFFF0000;
                    }

                    integerPart *= divisor;
                    integerPart -= divisor * getTempFromIndex(idx) * 100;
                }

                divisor = table[idx] * (int)0xFFFF;

                integerPart += divisor;
                integerPart /= 0xFFFF;
            }

            rv = (short)integerPart;

            // A result with the sign bit set, such as R717's last entry 49070, is returned as
            // 0x7FFF.
            if ((rv & (1 << 15)) != 0)
            {
                rv = 0x7FFF;
            }

            return rv;
        }

        /// <summary>
        /// Applies (value * 18 + 32000) / 100 in int arithmetic, so 1000 gives 500 and -4000 gives
        /// -400; division truncates toward zero.
        /// </summary>
        private static short toFahrenheit(short value, ushort[] table)
        {
            int result;

            unchecked
            {
                result = value;

                if ((value & (1 << 15)) != 0)
                {
                    result |= (int)0xFFFF0000;
                }
            }

            result = ((result * 18) + 32000) / 100;

            value = unchecked((short)result);

            unchecked
            {
                if ((result & 0x80000000) != 0)
                {
                    value |= -1 << 15;
                }
            }

            return value;
        }

        /// <summary>
        /// Inverse formula (value * 100 - 32000) / 18, so 500 gives 1000 and -400 gives -4000.
        /// </summary>
        private static short toCelsius(short value, ushort[] table)
        {
            int result;

            unchecked
            {
                result = value;

                if ((value & (1 << 15)) != 0)
                {
                    result |= (int)0xFFFF0000;
                }
            }

            result = ((result * 100) - 32000) / 18;

            value = (short)result;

            unchecked
            {
                if ((result & 0x80000000) != 0)
                {
                    value |= -1 << 15;
                }
            }

            return value;
        }

        /// <summary>
        /// Returns the TEMPERATURE_TABLE entry at the index as an int, so index 9 gives -50; an
        /// index past the end throws.
        /// </summary>
        static int getTempFromIndex(byte offset)
        {
            int rv = TEMPERATURE_TABLE[offset];

            unchecked
            {
                if ((TEMPERATURE_TABLE[offset] & (1 << 7)) != 0)
                {
                    rv |= (int)0xFFFFFF00;
                }
            }

            return rv;
        }
        #endregion //Implementation
    }
}
