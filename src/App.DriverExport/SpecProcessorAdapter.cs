using Dalvato.Go.DataAcquisition.Engine.Drivers.RVD;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Processors;

namespace App.DriverExport
{
    /// <summary>
    /// Classe di caricamento delle specifiche di una variabile o di un parametro
    /// </summary>
    /// <typeparam name="S"> Classe base delle specifiche di variabile</typeparam>
    
    internal partial class SpecProcessorAdapter<S> : ItemProcessorBase where S : RVDItemSpecification, new()
    {
        #region Private variables

        SpecProcessor<S> spProcessor;

        #endregion

        #region Public methods

        /// <summary>
        /// The sheet name goes to the base class and is exposed as SourceName.
        /// </summary>
        public SpecProcessorAdapter(string processingSheetName, SpecProcessor<S> specProcessor) : base(processingSheetName)
        {
            this.spProcessor = specProcessor;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Restituisce la nuova istanza di spec di della variabile o parametro
        /// </summary>
        
        public override RVDItemSpecification CreateSpecification()  //Create new instance
        {
            // Relies on the new() constraint: each call yields a fresh default-constructed S,
            // returned as its base type.
            return new S();
        }

        #endregion
    }
    
    /// <summary>
    /// Classe di caricamento delle specifiche di una variabile o di un parametro
    /// </summary>
    
    internal abstract class ItemProcessorBase
    {
        private string sourceName;
        
        #region Public methods

        public abstract RVDItemSpecification CreateSpecification();
        /// <summary>
        /// The returned Error reports the outcome of loading the item named by itemName into the
        /// given specification.
        /// </summary>
        public abstract Error ProcessItem(ExcelSheet sheet, string itemName, RVDItemSpecification specification);
        
        /// <summary>
        /// Costruttore base
        /// </summary>
        public ItemProcessorBase(string sourceName)
        {
            this.sourceName = sourceName;
        }

        /// <summary>
        /// Read-only; fixed at construction.
        /// </summary>
        public string SourceName
        {
            get { return sourceName; }
        }

        #endregion        
    }
}
