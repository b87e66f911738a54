/*
 * Exposes, as a static field, the path of the ElUp subfolder under the application folder.
 */
using System;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Common
{
    public static class WellKnownFolders
    {
        public static String RVD_FOLDER = FileSystemHelper.ApplicationFolder + @"ElUp\";
    }
}
