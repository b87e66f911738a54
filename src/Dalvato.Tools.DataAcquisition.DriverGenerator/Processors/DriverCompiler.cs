using System;
using System.Collections.Generic;
using App.DriverExport;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    /// <summary>
    /// Runs the processor tree that turns a P0435 workbook into a driver: the session initializer,
    /// the workbook loader, the anagraphics, the sheets of specifications, the cross checks, the
    /// final post-processing and the saving of the files. A stage returning false stops the tree;
    /// every stage's notifications are gathered in NotificationList.
    /// </summary>
    public class DriverCompiler : Processor
    {
        private DriverCompilerStatus _compilerStatus = DriverCompilerStatus.ReadyToStart;
        private int _percentage;

        public event EventHandler CompilingTerminated;
        public event EventHandler PercentageUpdate;

        public DriverCompilerStatus CompilerStatus
        {
            get { return _compilerStatus; }
        }

        /// <summary>
        /// Share of the stages run so far, from 0 to 100.
        /// </summary>
        public int Percentage
        {
            get { return _percentage; }
        }

        /// <summary>
        /// Compiles the driver described by configuration.P0435FileName.
        /// </summary>
        public void Run(CompilerConfiguration configuration)
        {
            _compilerStatus = DriverCompilerStatus.Running;
            SetPercentage(0);

            bool success = RunTree(configuration);

            _compilerStatus = success ? DriverCompilerStatus.DriverSuccessFullyCreated : DriverCompilerStatus.ErrorDetected;
            CompilingTerminated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Loads the DIZIONARIO2 dictionary workbook, then compiles the driver with it.
        /// </summary>
        public void RunAll(CompilerConfiguration configuration)
        {
            _compilerStatus = DriverCompilerStatus.Running;
            SetPercentage(0);

            bool success = LoadDictionary(configuration) && RunTree(configuration);

            _compilerStatus = success ? DriverCompilerStatus.DriverSuccessFullyCreated : DriverCompilerStatus.ErrorDetected;
            CompilingTerminated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Loads the DIZIONARIO2 dictionary workbook named by the configuration into its
        /// DictionaryProcessor, for the compilations that follow.
        /// </summary>
        public void CompileDictionary(CompilerConfiguration configuration)
        {
            _compilerStatus = DriverCompilerStatus.Running;
            SetPercentage(0);

            bool success = LoadDictionary(configuration);

            SetPercentage(100);
            _compilerStatus = success ? DriverCompilerStatus.DriverSuccessFullyCreated : DriverCompilerStatus.ErrorDetected;
            CompilingTerminated?.Invoke(this, EventArgs.Empty);
        }

        private bool LoadDictionary(CompilerConfiguration configuration)
        {
            var dictionaryProcessor = new DictionaryProcessor(configuration.Dizionario2Filename);
            Error error = dictionaryProcessor.ExtractLanguagesFromDizionario2(DIZIONARIO2ColumnNames.LANGUAGES);
            if (error != null)
            {
                AddNotification(error);
                return false;
            }

            configuration.DictionaryProcessor = dictionaryProcessor;
            return true;
        }

        private bool RunTree(CompilerConfiguration configuration)
        {
            // The tree starts with no driver and no sheets: the initializer hands in the new
            // driver, with the empty parts the processors fill, and the loader the workbook's
            // sheets. The RVD images body is made by its own processor.
            var newDriver = new Driver
            {
                Anagraphics = new Anagraphics(),
                AutoAcquisitionBody = new AutoAcquisitionBody(),
                ParametersBody = new ParametersBody(),
                RVDBody = new RVDBody(),
                AuxiliaryBody = new AuxiliaryBody(),
            };
            Driver driver = null;
            Dictionary<string, ExcelSheet> sheetCollection = null;

            // The net commands refer to the write sequences by id, so they are built after the
            // write specifications (RTC ones included) and read them from the same driver.
            DriverBuilderProcessor[] stages =
            {
                new NewSessionInitializerProcessor(newDriver, configuration),
                new P0435LoaderProcessor(configuration.P0435FileName),
                new ConfigurationProcessor(),
                new AnagraphicProcessor(),
                new DataAcquisitionInitProcessor(),
                new MapStructureAnalyzerProcessor(),
                new LegacyResourcesProcessor(),
                new EnhancedResourcesProcessor(),
                new LegacyWriteProcessor(),
                new EnhancedWriteProcessor(),
                new RTCProcessor(),
                new LegacyNetCommandsProcessor(newDriver.AutoAcquisitionBody.WriteOperations),
                new EnhancedNetCommandsProcessor(newDriver.AutoAcquisitionBody.WriteOperations),
                new MapProcessor(),
                new ParamPermissionProcessor(),
                new AccessClassBySheetProcessor(),
                new AccessClassByCalculationProcessor(),
                new DefaultValueProcessor(),
                new NetworkNamingProcessor(),
                new RvdDriverProcessor(),
                new RVDImagesProcessor(),
                new ConditionCrossLinksProcessor(),
                new InheritanceProcessor(),
                new LegacyDtmProcessor(),
                new LegacyDAMServerProcessor(),
                new FinalPostProcessor(),
                new SaveFileProcessor()
            };

            // The session's configuration is its own copy: the initializer makes it an alias of
            // the one given, and every stage reads it.
            var sessionConfiguration = new CompilerConfiguration();
            for (int i = 0; i < stages.Length; i++)
            {
                DriverBuilderProcessor stage = stages[i];
                stage.CompilerConfiguration = sessionConfiguration;
                stage.DictionaryProcessor = configuration.DictionaryProcessor;

                bool goOn = stage.RunAndCheckVersion(ref sheetCollection, ref driver);
                AddNotificationRange(stage.NotificationList);
                if (!goOn)
                {
                    return false;
                }

                SetPercentage((i + 1) * 100 / stages.Length);
            }

            return !NotificationList.Exists(n => n.IsError);
        }

        private void SetPercentage(int percentage)
        {
            _percentage = percentage;
            PercentageUpdate?.Invoke(this, EventArgs.Empty);
        }
    }
}
