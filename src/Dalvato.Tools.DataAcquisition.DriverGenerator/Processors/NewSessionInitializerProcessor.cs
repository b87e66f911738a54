namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Dalvato.Go.DataAcquisition.Engine.Drivers;
    using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
    using Excel;

    /// <summary>
    /// Bootstrap class to initialize the overall processor tree. This class is derived from <see cref="DriverBuilderProcessor"/>.
    /// </summary>
    public class NewSessionInitializerProcessor : DriverBuilderProcessor
    {
        /// <summary>
        /// Driver instance
        /// </summary>
        private Driver _driver;

        /// <summary>
        /// Configuration
        /// </summary>
        private CompilerConfiguration _configuration;

        /// <summary>
        /// Initializes a new instance of the <see cref="NewSessionInitializerProcessor"/> class.
        /// </summary>
        /// <param name="driver">The driver instance.</param>
        /// <param name="configuration">The compiler driver configuration instance.</param>
        public NewSessionInitializerProcessor(Driver driver, CompilerConfiguration configuration)
        {
            // The driver and configuration are only stored here; they take effect when Run is
            // called.
            _driver = driver;
            _configuration = configuration;
        }

        /// <summary>
        /// Entry point for the processor tree.
        /// </summary>
        /// <param name="sheetCollection">The excel sheet collection hashtable.</param>
        /// <param name="driver">The driver that might be an input or an output of this stage.</param>
        /// <returns>Returns a value indicating whether the processor tree could continue.</returns>
        public override bool Run(ref Dictionary<string, ExcelSheet> sheetCollection, ref Driver driver)
        {
            // initialize the driver
            driver = _driver;

            // make this configuration the one used by the session
            CompilerConfiguration.BeAnAlias(_configuration);

            // continue processing
            return true;
        }
    }
}
