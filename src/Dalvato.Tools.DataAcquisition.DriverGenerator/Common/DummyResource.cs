/*
 * Holds a resource id proxy, a dictionary description, a numeric id and a label in plain backing
 * fields, which is enough to satisfy four driver-engine interfaces at once. Every property is a
 * direct get or set with no validation. Dictionary linking is always switched off for this object.
 */
namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Common
{
    public class DummyResource : Dalvato.Go.DataAcquisition.Engine.Drivers.IDataModelCommonProperties, Dalvato.Go.DataAcquisition.Engine.Drivers.IDictionaryLinked, Dalvato.Go.DataAcquisition.Engine.Drivers.ITraceableSpecification, Dalvato.Go.DataAcquisition.Engine.Drivers.ITranslatableSpecification
    {
        #region fields substituted to autoproperties
        /// <summary>
        /// These backing fields are hidden from the debugger's variable view, so inspect the public
        /// properties instead.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Dalvato.Go.DataAcquisition.Engine.Proxies.ResourceIdProxy _ResourceId;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Dalvato.Go.DataAcquisition.Engine.Drivers.DictionaryEntry _Description;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private uint _Id;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _Label;
        #endregion

        public Dalvato.Go.DataAcquisition.Engine.Proxies.ResourceIdProxy ResourceId { get => _ResourceId; set => _ResourceId = value; }
        /// <summary>
        /// This is getter-only and fixed at true, so any code that checks the flag skips dictionary
        /// linking for this object, and nothing can change that.
        /// </summary>
        public bool SkipDictionaryLinking { get => true; }
        public Dalvato.Go.DataAcquisition.Engine.Drivers.DictionaryEntry Description { get => _Description; set => _Description = value; }
        public uint Id { get => _Id; set => _Id = value; }
        public string Label { get => _Label; set => _Label = value; }
    }
}
