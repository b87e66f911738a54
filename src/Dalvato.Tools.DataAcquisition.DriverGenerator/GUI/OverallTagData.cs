/*
 * Holds two file names, P0435Filename and DictionaryFilename, as plain read-write properties. Both
 * start as empty strings, though a setter can still store null.
 */
using System;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.GUI
{
    public class OverallTagData
    {
        private String _P0435Filename = "";
        private String _DictionaryFilename = "";

        public OverallTagData()
        {
        }
        public String P0435Filename 
        { 
            get
            {
                return _P0435Filename;
            }
            set
            {
                _P0435Filename = value;
            }
        }
        public String DictionaryFilename
        {
            get
            {
                return _DictionaryFilename;
            }
            set
            {
                _DictionaryFilename = value;
            }
        }

    }
}
