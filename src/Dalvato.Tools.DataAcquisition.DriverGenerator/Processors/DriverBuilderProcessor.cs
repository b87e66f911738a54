/*
 * Base for processors that build part of a Driver from a set of named sheets. Callers assign
 * DictionaryProcessor and CompilerConfiguration, then call RunAndCheckVersion. That method refuses
 * an unrecognized sheet format version and, unless a subclass turns CheckAnagraphics off, a driver
 * with no anagraphic lookup. Only then does it hand off to the subclass's Run.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    public abstract class DriverBuilderProcessor : Processor
    {
        #region members
        private DictionaryProcessor _dictionaryProcessor;
        private CompilerConfiguration _compilerConfiguration;
        #endregion
        #region constructors
        protected DriverBuilderProcessor()
        {
            #region methods
            #endregion
        }
        #endregion
        #region methods
        /// <summary>
        /// Both arguments are passed by ref, so an implementation may replace the sheet collection
        /// or the driver that the caller sees.
        /// </summary>
        public abstract Boolean Run(ref Dictionary<String, ExcelSheet> sheetCollection, ref Driver driver);

        /// <summary>
        /// Chenck the version for compatibility of the sheet before running it
        /// </summary>
        public Boolean RunAndCheckVersion(ref Dictionary<String, ExcelSheet> sheetCollection, ref Driver driver)
        {
            if (CompilerConfiguration.P0435Version == P0435Version.Unrecognized) return false;

            if (driver != null && CheckAnagraphics)
            {
                // The check is skipped for a null driver, so Run still receives it. A missing
                // table stops here with ANAGRAPHIC_TABLE_MISSING, and Run is never called.
                if (driver.Anagraphics == null || driver.Anagraphics.AnagraphicLookup == null)
                {
                    var error = new Error("ANAGRAPHIC_TABLE_MISSING");
                    AddNotification(error);

                    return false;
                }
            }

            return Run(ref sheetCollection, ref driver);
        }

        #endregion
        #region properties
        public DictionaryProcessor DictionaryProcessor
        {
            get { return _dictionaryProcessor; }
            set { _dictionaryProcessor = value; }
        }

        public CompilerConfiguration CompilerConfiguration
        {
            get { return _compilerConfiguration; }
            set { _compilerConfiguration = value; }
        }

        protected P0435Version P0435Version
        {
            get
            {
                // Falls back to Unrecognized when no configuration has been assigned.
                if (_compilerConfiguration != null)
                {
                    return _compilerConfiguration.P0435Version;
                }
                else
                {
                    return P0435Version.Unrecognized;
                }
            }
        }

        /// <summary>
        /// Most classes are meant to check if the anagraphics are corrent and run properly without it. Some others may derive from the present class but beware
        /// and enable this exception if that's not the case.
        /// </summary>
        protected virtual Boolean CheckAnagraphics
        {
            get
            {
                // A subclass overrides this with false to skip the anagraphics check in
                // RunAndCheckVersion.
                return true;
            }
        }
        #endregion
    }
}
