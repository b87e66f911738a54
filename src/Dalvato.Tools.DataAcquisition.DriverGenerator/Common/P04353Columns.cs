using System;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Common
{
    /// <summary>
    /// Workbook column headings
    /// </summary>
    public static class P04353Columns
    {
        /// <summary>
        /// Model code
        /// </summary>
        public const string MODEL_CODE = "MODEL CODE";
        
        /// <summary>
        /// Model Name or description
        /// </summary>
         public const string MODEL_NAME_GENERAL = "MODEL NAME"; 
        /// <summary>
        /// PARAM_MANAGER_BASE name (if any)
        /// </summary>
         public const string _PARAM_MANAGER_NAME = "PARAM_MANAGER_NAME";
        /// <summary>
        /// PARAM_MANAGER_BASE name (if any)
        /// </summary>
         public const string _PARAM_MANAGER_NAME_MODBUS = "PARAM_MANAGER_NAME (MODBUS)"; 
        /// <summary>
        /// Symbolic name
        /// </summary>
         public const string INDEX = "INDEX";
        /// <summary>
        /// Human readble name
        /// </summary>
            public const string LABEL = "LABEL";
            /// <summary>
            /// Human readble description (may be blank)
            /// </summary>
            public const string DESCRIPTION = "DESCRIPTION";
         /// <summary>
         /// The low limit heading. For a Boolean it must hold 0, and the high limit heading must
         /// hold 1.
         /// </summary>
         public const string _LOW_LIMIT = "LOW_LIM"; 
        
         public const string _HIGH_LIMIT = "HIGH_LIM"; 
         public const string SCALE = "SCALE";
         public const string FORMAT = "FORMAT";
         public const string VALUE = "VALUE";
         public const string _COMPLEMENTED = "COMPLEMENTED";
         /// <summary>
         /// The heading text must match the sheet exactly, including the letters in brackets.
         /// </summary>
         public const string _TIPO_LETTURA = "Tipo lettura (L, F, E, D, M)";
         public const string _ADDRESS_AREA_RIGA = "Address/Area/Riga";
         public const string _IND_NBYTE_RECORD = "Ind./N°B/rec.";
         public const string _FILTER = "Filter";
         public const string INDICE_WORD = "Indice Word";
          //This used as column name only if INDIRIZZO is of the NET_ADDRESS=? form
         public const string INDICE_STRINGA_PM = "INDICE"; 

         /// <summary>
         /// Needed when a description of 40000 or more is used.
         /// </summary>
         public const string PROGRESSIVO_STRINGA = "Progressivo";
         public const string _INDIRIZZO_MODBUS = "ADDR_MB";

         public const string  _BIT_SIZE_MODBUS = "BIT SIZE";
        /// <summary>
        /// Parameter Groups, -1 if none
        /// </summary>
         public const string  _PARAMETER_GROUPS = "GROUPS";

        /// <summary>
        /// Measurement Unit Id (no default)
        /// </summary>
        public const string  _MEASUREMENT_UNIT_PM = "Measurement Unit"; 
        
        /// <summary>
        /// Measurement Unit Id look-up pattern (Blank is SYM+"_LU")
        /// </summary>
        public const string _MEASUREMENT_UNIT_LOOKUP = "Measurement Unit look-up";

        public const string VISIBILITY_REFERENCE = "Visibility Reference";

        public const string PASSWORD_FLAG = "password";

        
         public const string  _TELEVIS_PROPERTIES = "TELEVIS_PROPERTIES";
         
         /// <summary>
         /// A single heading whose text lists the three access modes R, RW and W.
         /// </summary>
         public const string _READ_WRITE_PROPERTY = "R RW W";
        
         public const string PROTECTION_PARAM = "Protection Param";
         public const string _DAM_CATEGORY = "DAM_CATEG";
         public const string INDICE_STRINGA_CL = "base STRINGA";
         public const string RESOURCE_TYPE = "Res Type";
         public const string EXISTENCE_CONDITION_MICRONET = "NOTE/SPECIALI";
         public const string BOOL_VALUE_CONDITION_MICRONET = "Bool_Value_Cond";
         /// <summary>
         /// The Modbus headings are the Micronet ones with " (MODBUS)" added.
         /// </summary>
         public const string EXISTENCE_CONDITION_MODBUS = "NOTE/SPECIALI (MODBUS)";
         public const string BOOL_VALUE_CONDITION_MODBUS = "Bool_Value_Cond (MODBUS)";

        public const string _TEST_CONDITION = "Test Condition";

        /// <summary>
        /// Measure unit for micronet
        /// </summary>
       public const string _MEASUREMENT_UNIT_CL_MICRONET = "Measurement Unit"; 
       /// <summary>
       /// Identical to the Micronet heading, so both protocols read a column with the same name.
       /// </summary>
       public const string _MEASUREMENT_UNIT_CL_MODBUS = "Measurement Unit";

        /// <summary>
        /// True for 'consecutive', blank for random <br />
        /// Used in sheet PARAM_MANAGER as well
        /// </summary>
         public const string _SEQ_WRITE = "Seq Write";

        /// <summary>
        /// Values lookpup, Analog only
        /// </summary>
         public const string VALUE_DICTIONARY_LOOKUP = "OPTIONS";
        /// <summary>
        /// Blank if none
        /// </summary>
         public const string CLIENT_GROUPS = "GROUPS";
         /// <summary>
         /// Type codes are read from this column. A resource id needs this or a description.
         /// </summary>
         public const string TYPE_CODE = "Type_Code";
         public const string EXCLUDE_FROM = "EXCLUDE_FROM";
         
         public const string COMMAND_NAME = "NAME";
         #region Specific Write requests

         /// <summary>
         /// Values NONE, RAW_MICRONET_WRITE or RAW_MODBUS_WRITE 
         /// </summary>
         public const string WRITE_TYPE = "WRITE_TYPE";
         /// <summary>
         /// The write counterpart of the read type heading, with the same letter set.
         /// </summary>
         public const string TIPO_SCRITTURA = "Tipo scrittura (L, F, E, D, M)";
         /// <summary>
         /// One of the allowed values of the WRITE_TYPE column, along with NONE and
         /// RAW_MODBUS_WRITE.
         /// </summary>
         public const string RAW_MICRONET_WRITE = "RAW_MICRONET_WRITE";
         public const string RAW_MODBUS_WRITE = "RAW_MODBUS_WRITE";
         #endregion

         #region Detection rules

         /// <summary>
         /// Model Name 
         /// </summary>
         public const string MODEL_NAME_DETECTION = "MODEL_NAME";
         /// <summary>
         /// Detection rule columns. Their values must be unsigned ints.
         /// </summary>
         public const string MSK = "MSK";
         public const string REV = "REV";
         public const string POLY = "POLY";
         public const string PCH = "PCH";
         
         /// <summary>
         /// Custom detection columns, one for each protocol.
         /// </summary>
         public const string CUSTOM_DETECTION_MICRONET = "CUSTOM_DETECTION_MICRONET";
         public const string CUSTOM_DETECTION_MODBUS = "CUSTOM_DETECTION_MODBUS";

         #endregion
         #region Parameter tags
         /// <summary>
         /// Parameter tags
         /// </summary>
         public const string TAGS = "TAGS";
         #endregion
    }
}
