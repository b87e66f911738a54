/*
 * Closes PublicOptions over CompilerConfiguration, giving the published compiler option list a
 * concrete, serializable type.
 */
using System;
using System.Windows.Forms;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Go.DataAcquisition.Common.GUIBinding;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.GUI
{
    [Serializable]
    public class CompilerOptions : PublicOptions<CompilerConfiguration>{}
}
