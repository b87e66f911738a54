using Dalvato.Go.DataAcquisition.Common;
using System.Collections.Generic;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers
{
    /// <summary>
    /// Indexes drivers by their GenerationGuid; the first driver with a given guid wins and later
    /// ones are rejected, so MainCollection and MainList hold the same drivers.
    /// </summary>
    public class DriverCollectionByGUID : DriverCollection<System.Guid>
    {
        #region (System.Object)Dichiarazioni e costruttori

        /// <summary>
        /// Costruttore
        /// </summary>
        public DriverCollectionByGUID()
        {
            // Clear also creates the collections, so a new instance is usable without a separate
            // initialisation step.
            this.Clear();
        }

        #endregion (System.Object)Dichiarazioni e costruttori

        #region (Dalvato.Go.DataAcquisition.Engine.DriverManagement.DriverCollectionBy<T>) public override System.Boolean

        /// <summary>
        /// Aggiunge un driver
        /// <para>Note: ottiene il GenerationGuid dal driver</para>
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public override bool AddDriver(Driver d)
        {
            bool ret = false;
            // A null driver or one without Anagraphics has no guid to index by and is refused
            // without logging.
            if (d != null && d.Anagraphics != null)
            {
                // Inserisce il GenerationGuid tra quelli principali (cioè se non ci sono conflitti)
                var virtualAnagGuid = d.Anagraphics.GenerationGuid;
                // Duplicates are refused rather than replaced, so the driver registered first
                // keeps the guid.
                if (this.MainCollection.ContainsKey(virtualAnagGuid))
                {
                    // C'è un anagrafico che usa lo stesso GenerationGuid
                    string msg = string.Format(Common.BackendResources.Engine_GenerationGuid_AlreadyInCollection, virtualAnagGuid);
                    // The rejected driver is not stored anywhere; the caller only sees false.
                    EngineLog.AddMessage(EngineLogClass.Warning, msg);
                    ret = false;
                }
                else
                {
                    // Aggiunge in MainCollection per GenerationGuid
                    this.MainCollection.Add(virtualAnagGuid, d);
                    // MainList is kept in step with MainCollection, one entry per accepted guid,
                    // in insertion order.
                    this.MainList.Add(d);

                    string msg = string.Format(Common.BackendResources.Engine_GenerationGuid_AddedToCollection, virtualAnagGuid);
                    EngineLog.AddMessage(EngineLogClass.Warning, msg);

                    ret = true;
                }
            }
            else
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Azzera le collezioni
        /// </summary>
        public override void Clear()
        {
            if (this.MainCollection != null)
            {
                this.MainCollection.Clear();
            }
            // Replacing the instance after clearing means any reference taken earlier to the old
            // dictionary stays empty rather than following later adds.
            this.MainCollection = new Dictionary<System.Guid, Driver>();

            if (this.MainList != null)
            {
                this.MainList.Clear();
            }
            this.MainList = new List<Driver>();
        }
        #endregion (Dalvato.Go.DataAcquisition.Engine.DriverManagement.DriverCollectionBy<T>) public override System.Boolean

        #region (Dalvato.Go.DataAcquisition.Engine.DriverManagement.DriverCollectionBy<T>) prop

        /// <summary>
        /// (Prop) (System.Collections.Generic.Dictionary<System.Guid,Driver>) Raccolta principale (senza i doppioni)
        /// </summary>
        public Dictionary<System.Guid, Driver> MainCollection { get; private set; }

        /// <summary>
        /// (Prop) (System.Collections.Generic.List<Driver>) Lista principale (senza i doppioni)
        /// </summary>
        public List<Driver> MainList { get; set; }

        #endregion (Dalvato.Go.DataAcquisition.Engine.DriverManagement.DriverCollectionBy<T>) prop
    }
}
