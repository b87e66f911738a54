/*
 * Logs an error when a port settings list is null or empty, appending the caller's location to a
 * fixed text.
 */
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.DataAcquisition.Common;

namespace Dalvato.Go.DataAcquisition.Engine
{
    public static class  BugBuster
    {
        public static void ListOfPortSettingsIsEmpty(string where, ListOfPortSettings settings)
        {
            if (settings == null || settings.Count == 0)
                EngineLog.AddMessage(
                    EngineLogClass.Error, new string[] { Conversion.EmbeddedStringTable.ReadString(354) + where });
        }

    }
}
