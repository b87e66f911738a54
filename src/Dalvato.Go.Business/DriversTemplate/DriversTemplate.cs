/*
 * Holds one drivers template as plain data: two file names, a mask, a user, a GatewaySN value, and
 * five lists of devices, resources, parameters, commands and filter parameters. The class has no
 * behaviour of its own, so the code that builds or reads a template fills and reads these
 * properties directly.
 */
namespace Dalvato.Go.Business.DriversTemplate {
    using System.Collections.Generic;

    public class DriversTemplate {

        /// <summary>
        /// Every list starts out empty rather than null, so callers can add items at once; a setter
        /// can still replace a list later, even with null.
        /// </summary>
        public DriversTemplate()
        {
            DriversTemplateDeviceList = new List<DriversTemplateDevice>();
            DriversTemplateResourceList = new List<DriversTemplateResource>();
            DriversTemplateParameterList = new List<DriversTemplateParameter>();
            DriversTemplateCommandList = new List<DriversTemplateCommand>();
            DriversTemplateFilterParameterList = new List<DriversTemplateFilterParameter>();
        }

        public string DriversTemplateFileName { get; set; }

        public string DriverFileName { get; set; }
        
        public int Mask { get; set; }

        public string User { get; set; }

        public string GatewaySN { get; set; }


        public List<DriversTemplateDevice> DriversTemplateDeviceList
        {
            get;
            set;
        }

        public List<DriversTemplateResource> DriversTemplateResourceList
        {
            get;
            set;
        }

        public List<DriversTemplateParameter> DriversTemplateParameterList
        {
            get;
            set;
        }

        public List<DriversTemplateCommand> DriversTemplateCommandList
        {
            get;
            set;
        }

        public List<DriversTemplateFilterParameter> DriversTemplateFilterParameterList
        {
            get;
            set;
        }
    }
}
