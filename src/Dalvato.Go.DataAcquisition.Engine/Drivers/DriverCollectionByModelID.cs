using Dalvato.Go.DataAcquisition.Common;
using System.Collections.Generic;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers
{
    /// <summary>
    /// Indexes drivers by every model they support. A model claimed by one driver lives in
    /// MainCollection; once a second driver claims it, the model moves to
    /// DriverCollisionsCollection and never returns to MainCollection until Clear.
    /// </summary>
    public class DriverCollectionByModelID : DriverCollection<ModelID>
    {
        #region (System.Object)Dichiarazioni e costruttori

        /// <summary>
        /// Costruttore
        /// </summary>
        public DriverCollectionByModelID()
        {
            this.Clear();
        }

        #endregion (System.Object)Dichiarazioni e costruttori

        #region (Dalvato.Go.DataAcquisition.Engine.DriverManagement.DriverCollectionBy<T>) public override System.Boolean

        /// <summary>
        /// Aggiunge un driver
        /// <para>Note: ottiene la lista dei modelID dal driver</para>
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public override bool AddDriver(Driver d)
        {
            // Returns true for any driver with Anagraphics, even when some or all of its models
            // ended up in collision; false only for null input.
            bool ret = true;
            if (d != null && d.Anagraphics != null)
            {
                // A driver with several models is processed per model, so it can be the sole owner
                // of one model and in collision on another at the same time.
                var DatalogInfo = d.Anagraphics.GetSupportedModelIDs();
                // Deve gestire le liste di modelID (priorità, cioè paralleli, e compatibilità, cioè seriali)
                //Note:
                // in caso di fallimento dell'analisi prima della sostituzione del driver c'è soltanto il driver emulazione e quando questo è sostituito la lista modelID è nulla (perché il log è nullo)
                if (DatalogInfo == null || DatalogInfo.Count == 0)
                {
                    //protocolli di tipo MUT (tipo WI08 o Master thermocouple o driver protocollo Carel)
                    this.DriversWithoutModel.Add(d);
                    EngineLog.AddMessage(EngineLogClass.Warning, Common.BackendResources.Engine_VirtualDriver_NoModel);
                }
                else // la lista  dei modelID non è vuota...
                {
                    // If the list names the same model twice, the second pass finds it already
                    // owned by this same driver and moves it into collisions with the driver
                    // listed twice.
                    foreach (ModelID eachModelID in DatalogInfo)
                    {
                        // Inserisce il modelID tra pri principali (cioè se non ci sono conflitti)
                        if (this.DriverCollisionsCollection.ContainsKey(eachModelID))
                        {
                            // modelID già in conflitto che è stato encontrato ancora
                            var DCCollection = this.DriverCollisionsCollection[eachModelID];
                            // A third or later claimant is appended; the list grows with every
                            // driver claiming the model.
                            DCCollection.Add(d);
                            string msgMCA = string.Format(BackendResources.Engine_ModelID_InCollision, eachModelID);
                            EngineLog.AddMessage(EngineLogClass.Warning, msgMCA);
                        }
                        else if (MainCollection.ContainsKey(eachModelID))
                        {
                            // Driver con lo stesso eachModelID
                            // Il modelID è appena entrato in conflitto
                            // remove main collection
                            var OldDriver = MainCollection[eachModelID];
                            // The model is removed from MainCollection so a lookup there never
                            // returns one arbitrary driver for a model that several drivers claim.
                            this.MainCollection.Remove(eachModelID);

                            //Incapsuliamo i modelID in collisione
                            var newList = new List<Driver>();
                            newList.Add(d);
                            // New driver first, previous owner second, so the list order is not
                            // registration order. Example: A registers model M, then B: the list
                            // is B, A; a later C gives B, A, C.
                            newList.Add(OldDriver);
                            this.DriverCollisionsCollection.Add(eachModelID, newList);
                            string msgMCA = string.Format(BackendResources.Engine_ModelID_InCollision, eachModelID);
                            EngineLog.AddMessage(EngineLogClass.Warning, msgMCA);
                        }
                        else
                        {
                            // Aggiunge in MainCollection per modelID
                            this.MainCollection.Add(eachModelID, d);
                            string msgMCA = string.Format(BackendResources.Engine_ModelID_AddedToCollection, eachModelID);
                            EngineLog.AddMessage(EngineLogClass.Warning, msgMCA);
                        }
                    }
                }
                // Reached even when the driver was only put aside in DriversWithoutModel.
                ret = true;
            }
            else
            {
                ret = false;
            }
            return ret;
        }


        /// <summary>
        /// Azzera anche le eventuali collision collections
        /// </summary>
        public override void Clear()
        {
            if (this.MainCollection != null)
            {
                this.MainCollection.Clear();
            }
            this.MainCollection = new Dictionary<ModelID, Driver>();

            if (this.MainList != null)
            {
                this.MainList.Clear();
            }
            this.MainList = new List<Driver>();

            if (this.DriversWithoutModel != null)
            {
                this.DriversWithoutModel.Clear();
            }
            this.DriversWithoutModel = new List<Driver>();

            if (this.DriverCollisionsCollection != null)
            {
                this.DriverCollisionsCollection.Clear();
            }
            // Collisions are reset too, so after Clear a previously contested model can again be
            // owned by a single driver.
            this.DriverCollisionsCollection = new Dictionary<ModelID, List<Driver>>();

        }
        #endregion (Dalvato.Go.DataAcquisition.Engine.DriverManagement.DriverCollectionBy<T>) public override System.Boolean

        #region (Dalvato.Go.DataAcquisition.Engine.DriverManagement.DriverCollectionBy<T>) prop

        /// <summary>
        /// (Prop) (System.Collections.Generic.Dictionary<ModelID,Driver>) Raccolta principale (senza i doppioni)
        /// </summary>
        public Dictionary<ModelID, Driver> MainCollection { get; private set; }

        /// <summary>
        /// (Prop) (System.Collections.Generic.List<Driver>) Lista principale (senza i doppioni)
        /// </summary>
        public List<Driver> MainList { get; set; }

        /// <summary>
        /// (Prop) (System.Collections.Generic.List<Driver>) Raccolta dei driver senza modelID (tipo MUT)
        /// </summary>
        public List<Driver> DriversWithoutModel { get; set; }

        /// <summary>
        /// (Prop) (System.Collections.Generic.Dictionary<ModelID,System.Collections.Generic.List<Driver>>) Raccolta dei modelID in collisionie
        /// </summary>
        public Dictionary<ModelID, List<Driver>> DriverCollisionsCollection { get; private set; }

        #endregion (Dalvato.Go.DataAcquisition.Engine.DriverManagement.DriverCollectionBy<T>) prop

    }
}
