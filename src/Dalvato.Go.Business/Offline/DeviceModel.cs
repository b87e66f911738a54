using Dalvato.Go.BusinessObjects.Ids;
using System.Collections.Generic;

namespace Dalvato.Go.Business.Offline
{
    /// <summary>
    /// One selectable device model, tied to the driver file it was read from.
    /// </summary>
    public class DeviceModel
    {
        public DeviceModel()
        {
            this.InstrumentKeyListForInstrumentsWithSameName = new List<int>();
        }

        /// <summary>
        /// Instrument group name ussualy identified as driver name: v272 andsimilar.
        /// </summary>
        public string InstrumentGroupName { get; set; }

        /// <summary>
        /// The instrument (model) name itself a European name located somewhere in anagraphics inside the driver.
        /// </summary>
        public string InstrumentName { get; set; }

        /// <summary>
        /// The instrument type the central point of instrument description.
        /// </summary>
        public int InstrumentKey { get; set; }

        /// <summary>
        /// Holds every anagraphic key found under this model name within one driver, including
        /// InstrumentKey itself.
        /// </summary>
        public List<int> InstrumentKeyListForInstrumentsWithSameName { get; set; }

        public string DriverOriginalFileName { get; set; }
    }
}
