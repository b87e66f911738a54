/*
 * Layout description returned by IRVDHandler.Start: general info, a background, and lists of
 * buttons and graphic items.
 */
using System.Collections.Generic;

namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    public interface IRVDLayout
    {
        IRVDGeneralInfo GeneralInfo { get; }

        IRVDBackground Background { get; }

        List<IRVDButton> Buttons { get; }

        List<IRVDGraphicItem> GraphicItems { get; }
    }
}
