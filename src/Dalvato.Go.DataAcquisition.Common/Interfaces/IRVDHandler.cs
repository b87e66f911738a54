/*
 * Start builds an IRVDLayout from an images root folder; Click and Down take integer function
 * codes; GetDisplayStatus returns item statuses.
 */
using System.Collections.Generic;

namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    public interface IRVDHandler
    {
        IRVDLayout Start(string imagesRootFolder);
        
        void Stop();

        void Click(int functionCode);

        void Down(int functionCode);

        List<IRVDGraphicItemStatus> GetDisplayStatus();
    }
}
