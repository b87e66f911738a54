/*
 * Maps uint keys to DataValue instances with no added behavior.
 */
using System.Collections.Generic;

using Dalvato.Go.DataAcquisition.Engine.DataModels;

namespace Conversion
{
    internal class DataValueDictionary : Dictionary<uint, DataValue> { }
}
