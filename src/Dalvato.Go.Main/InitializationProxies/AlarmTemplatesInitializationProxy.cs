/*
 * Registers the alarm-template step with the initialization monitor, installs a new item library
 * on AlarmTemplateLibrary, then reads the template list and traces how many templates it holds.
 */
namespace Dalvato.Go.Main.InitializationProxies
{
    using Dalvato.Go.Constants;
    using Dalvato.Go.Trace;
    using Dalvato.Go.Business.Templates;
    using Dalvato.Go.BusinessObjects;
    using Dalvato.Go.Presentation.Common;
    using System.Collections.Generic;
    using static Dalvato.Go.Constants.I18N;

    internal sealed class AlarmTemplatesInitializationProxy
    {
        #region Methods

        public static void Initialize()
        {
            InitializationMonitor.Instance.Append(Init.InitializeAlarmTemplates);

            AlarmTemplateLibrary.ItemLibrary = new AlarmTemplateItemLibrary();
            // The item library is assigned on the line above, before Templates is read here.
            List<AlarmMessageTemplate> templates = AlarmTemplateLibrary.Templates;
            Tracer.Trace(TraceLevel.Activity, $"Loaded {templates.Count} alarm templates");
        }

        #endregion Methods
    }
}
