using System;
using System.Windows.Forms;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Dictionaries.Translation;

namespace Dalvato.Tools.LayoutDesigner
{
    /// <summary>
    /// Starts the layout designer: its main window, LayoutSurfaceHost, whose texts come from the
    /// dictionary in the default culture, through the translator the service's start also sets.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Translation.Culture = SupervisorConstants.DEFAULT_CULTURE_CODE;
            TranslationEntry.SetModuleKeyTranslator(DictionaryFacade.WithModuleAndKey);
            Application.EnableVisualStyles();
            Application.Run(new LayoutSurfaceHost());
        }
    }
}
