/*
 * Holds the settings of an RPN look-up operator that interpolates: a default value and paired X
 * and Y columns, each exposed as an archive property with its own id. The two overrides accept
 * settings only when they are numeric, and require the default and every Y value to have a power
 * of ten of zero.
 */
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.DataModels;

using System;
using System.Collections.Generic;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions
{
    [Serializable]
    [ArchiveType(15217)]
    public class RpnOperatorInterpolation : RpnOperatorLookUpCore
    {
        #region Fields
        NumericDataValue _defaultValue;
        NumericDataValue[] _xTable;
        NumericDataValue[] _yTable;
        #endregion

        #region Constructors
        public RpnOperatorInterpolation()
            : base() { }
        #endregion

        public override bool Solve(RpnItemStack stack, EWorkspace workspace)
        {
            throw new Exception(":3");
        }

        #region Archive attributes
        const uint
            DEFAULT_VALUE_PID = 301,
            XTABLE_PID = 302,
            YTABLE_PID = 303;

        [ArchiveProperty(DEFAULT_VALUE_PID)]
        public NumericDataValue DefaultValue
        {
            get { return _defaultValue; }
            set
            {
                _defaultValue = value;
            }
        }

        [ArchiveProperty(XTABLE_PID)]
        public NumericDataValue[] XTable
        {
            get { return _xTable; }
            set
            {
                _xTable = value;
            }
        }

        [ArchiveProperty(YTABLE_PID)]
        public NumericDataValue[] YTable
        {
            get { return _yTable; }
            set
            {
                _yTable = value;
            }
        }
        #endregion

        #region Virtual methods
        /// <summary>
        /// A null, non-numeric or scaled value returns false and leaves DefaultValue as it was.
        /// </summary>
        protected override bool ManageDefaultValue(DataValue value)
        {
            if (value != null && isValidScalar(value))
            {
                DefaultValue = (NumericDataValue)value;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Needs exactly two columns of equal length. The X column is kept only if the array itself
        /// is a NumericDataValue array, with no scale check on its entries. Y values are copied one
        /// by one into a new array, and any non-numeric or scaled entry rejects the table.
        /// </summary>
        protected override bool ManageLookUpTable(List<DataValue[]> table)
        {
            if (table == null || table.Count != 2 || table[0].Length != table[1].Length)
            {
                return false;
            }

            if (table[0] as NumericDataValue[] != null)
            {
                XTable = (NumericDataValue[])table[0];
            }
            else
            {
                return false;
            }

            NumericDataValue[] yTable = new NumericDataValue[table[1].Length];
            int index = 0;

            foreach (var value in table[1])
            {
                if (isValidScalar(value))
                {
                    yTable[index++] = (NumericDataValue)value;
                }
                else
                {
                    return false;
                }
            }

            YTable = yTable;

            return true;
        }

        /// <summary>
        /// Any non-NumericDataValue, null included, fails the cast and counts as invalid.
        /// </summary>
        private static bool isValidScalar(DataValue value)
        {
            NumericDataValue ndv = value as NumericDataValue;
            
            if (ndv != null)
            {
                return ndv.PowerOfTen == 0;
            }

            return false;
        }
        #endregion
    }
}
