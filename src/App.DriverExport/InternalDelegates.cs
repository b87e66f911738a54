/*
 * Declares two internal delegate signatures; both return their result through a ref or out
 * parameter.
 */
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;

namespace App.DriverExport
{
    internal delegate void SubStringWriteHandler(string subString, ref WriteArgumentSpecification item);

    internal delegate Error ErrorProducingParser<T>(string asString, out T programOrCondition);
}
