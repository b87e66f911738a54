/*
 * Flags for the appliance parts a resource concerns. All = 15 is Fan | Defrost | Compressor | Door
 * (1 + 2 + 4 + 8), and None is 0.
 */
using System;
using System.ComponentModel;

namespace Dalvato.Go.Constants.Enums
{
    [FlagsAttribute]
    public enum ResourceCategory
    {
        [Description("None")]
        None = 0,
        [Description("Fan")]
        Fan = 1,
        [Description("Defrost")]
        Defrost = 2,
        [Description("Compressor")]
        Compressor = 4,
        [Description("Door")]
        Door = 8,
        [Description("All")]
        All = 15,

        // The names the appliance state and resources (030) give the same categories.
        [System.Xml.Serialization.XmlIgnore] Undefined = None,
        /// <summary>
        /// The Active aliases reuse the same bits, so ActiveFan | ActiveDoor equals Fan | Door,
        /// which is 9.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore] ActiveFan = Fan,
        [System.Xml.Serialization.XmlIgnore] ActiveDefrost = Defrost,
        [System.Xml.Serialization.XmlIgnore] ActiveCompressor = Compressor,
        [System.Xml.Serialization.XmlIgnore] ActiveDoor = Door
    }
}
