using System;
using System.Drawing;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling
{
    /// <summary>
    /// One state of a multi-state widget: the image shown for it and that image's file name.
    /// Kept in ListMultiStateData, which the serializables write with BinaryFormatter.
    /// </summary>
    [Serializable]
    public class MultiStateData
    {
        public string ImageName { get; set; }

        public Image ImageData { get; set; }
    }
}
