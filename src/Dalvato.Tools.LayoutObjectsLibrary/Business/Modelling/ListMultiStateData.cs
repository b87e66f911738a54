/*
 * Wraps a settable list of MultiStateData so it can be used in a foreach loop. Enumeration returns
 * the list's own enumerator, so a null list fails when enumerated.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling
{
    [Serializable]
    public class ListMultiStateData : IEnumerable
    {
        public List<MultiStateData> listOfMultiStateData { get; set; }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return (IEnumerator)listOfMultiStateData.GetEnumerator();
        }
    }
}
