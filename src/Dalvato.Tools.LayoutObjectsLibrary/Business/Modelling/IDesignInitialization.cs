/*
 * Flag telling whether an object still needs design-time initialization; hidden from the property
 * grid.
 */
using System.ComponentModel;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling
{
    public interface IDesignInitialization
    {
        [Browsable(false)]
        bool NeedDesignInitialization
        {
            get;
            set;
        }
    }
}
