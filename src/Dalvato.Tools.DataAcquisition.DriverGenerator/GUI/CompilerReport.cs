/*
 * Outcome of a compilation, marked serializable: a success flag, the produced driver file name and
 * a list of Error entries that starts empty. IsSuccessful is set on its own and is not derived
 * from the list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.GUI
{
    [Serializable]
    public class CompilerReport
    {
        public Boolean IsSuccessful { get; set; }
        public List<Error> Errors { get; set; }
        public CompilerReport()
        {
            Errors = new List<Error>();
        }
        public void Add(Error item)
        {
            Errors.Add(item);
        }
        public String DriverFilename { get; set; }
    }
}
