/*
 * Loads an alarm message template from a file and composes alarm notifications from it. The
 * constructor detects whether the file is an XML template or a text format and copies the
 * library's global template item. For text formats it also splits the file into subject and body.
 * Compose fills the template for an alarm context, builds a placeholder context when none is
 * given, and truncates the body to the global item's limit.
 */
using Dalvato.Go.Alarms;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using System;
using System.Linq;
using System.Text;
using System.Xml;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Business.Templates
{
    public class SubjectAndMessage
    {
        /// <summary>
        /// Lets a pair of strings be used where a SubjectAndMessage is expected: the first item
        /// becomes the subject, the second the body.
        /// </summary>
        public static implicit operator SubjectAndMessage(Pair<string, string> stringCouple)
        {
            return new SubjectAndMessage(stringCouple.FirstItem, stringCouple.SecondItem);
        }

        public SubjectAndMessage(string subject, string body)
        {
            Subject = subject;
            Body = body;
        }

        public string Body { get; private set; }

        public string Subject { get; private set; }
    }

    public sealed class AlarmMessageTemplate
    {
        #region Constructors

        /// <summary>
        /// The template type follows from which detection succeeds, XML taking precedence over the
        /// text format. Without a global item in the library the constructor stops early, leaving
        /// subject and body unset.
        /// </summary>
        public AlarmMessageTemplate(string templateFilePath)
        {
            templateFilePath = templateFilePath.Trim();

            // Initializing Xml if needed
            Xml = AlarmTemplateLibrary.CheckIfXml(templateFilePath);

            // Initializing format if needed
            Format = AlarmTemplateLibrary.CheckIfFormat(templateFilePath);

            // Initializing global properties
            Global = AlarmTemplateLibrary.ItemLibrary?.FirstOrDefault(item => item.IsGlobal)?.DeepClone();

            if (Global == null)
                return;

            switch (Type)
            {
                case AlarmTemplateType.Xml:
                    // Filling Global element
                    AlarmTemplateLibrary.FillGlobal(Xml, Global, System.Globalization.CultureInfo.InvariantCulture);
                    return;

                case AlarmTemplateType.Format:
                    // Filling Format
                    Pair<string, string> array = StringHelper.Cleave(Format, "---BODY---\r\n");

                    if (Format.IndexOf("---BODY---\r\n") < 0)
                        Body = array.FirstItem;
                    else
                    {
                        // Removing last CRLF
                        if (array.FirstItem.EndsWith("\r\n"))
                            array.FirstItem = StringHelper.ChopRight(array.FirstItem, 2);

                        // An empty subject is stored as null.
                        Subject = string.IsNullOrEmpty(array.FirstItem) ? null : array.FirstItem;
                        Body = array.SecondItem;
                    }

                    // Filling global item
                    AlarmTemplateLibrary.FillGlobal(Body, Global, System.Globalization.CultureInfo.InvariantCulture);
                    return;

                case AlarmTemplateType.None:
                    // Default
                    Subject = Body = "Invalid alarm template";
                    Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Alarms),
                        "Specified template (" + templateFilePath + ") in the templates folder ("
                                 + Paths.TemplateFolder + ") is not valid.");
                    return;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion

        #region Static Properties

        static AlarmMessageTemplate _default;
        /// <summary>
        /// Created from the SMS.frm template on first use.
        /// </summary>
        public static AlarmMessageTemplate Default => _default ?? (_default = new AlarmMessageTemplate("SMS.frm"));

        #endregion

        #region Methods

        public SubjectAndMessage Compose(AlarmContext eventData)
        {
            var language = System.Globalization.CultureInfo.CreateSpecificCulture(GenericSettings.SystemLanguage.Value);

            // With no event data, a placeholder context is built from the global acquisition
            // state. When acquisitions run, the transition's acquisition state is Running and the
            // other Stopped; otherwise the reverse.
            if (eventData == null)
            {
                ResourceExternalState acqState = GenericSettings.AcquisitionsRunning == true ? ResourceExternalState.Running : ResourceExternalState.Stopped;
                ResourceExternalState stsState = GenericSettings.AcquisitionsRunning == true ? ResourceExternalState.Stopped : ResourceExternalState.Running;

                AlarmSnapshot alarmState = new AlarmSnapshot(
                    null, new AlarmTransition(AlarmInternalState.Disabled, stsState, AlarmInternalState.Disabled, acqState));
                
                eventData = new AlarmContext(null, null, alarmState, null, null, false);
            }

            //Setting substitution variables
            string subject = null;
            string body;

            // Truncation
            int? truncateDescriptionTemplate = Global != null && Global.Truncate != -1 ? Global.Truncate : (int?)null;

            switch (Type)
            {
                // XML templates produce only a body; the subject stays null.
                case AlarmTemplateType.Xml:
                    StringBuilder builder = new StringBuilder();
                    AlarmTemplateLibrary.RecursiveComposition(builder, Xml,
                        eventData,
                        truncateDescriptionTemplate.HasValue, language);
                    body = builder.ToString();
                    break;

                case AlarmTemplateType.Format:
                    subject = AlarmTemplateLibrary.SubstitutionComposition(
                        Subject, eventData, 
                        false, language);
                    body = AlarmTemplateLibrary.SubstitutionComposition(
                        Body, eventData, 
                        truncateDescriptionTemplate.HasValue, language);
                    break;

                case AlarmTemplateType.None:
                    subject = Subject;
                    body = Body;
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Truncation applies to the composed body, never to the subject.
            body = truncateDescriptionTemplate.HasValue && truncateDescriptionTemplate.Value != -1 ? body.Left(truncateDescriptionTemplate.Value) : body;
            return new SubjectAndMessage(subject, body);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Valid when either an XML or a text-format template was detected.
        /// </summary>
        public bool IsValid => Type != AlarmTemplateType.None;

        public string Name => Global == null ? string.Empty : Global.Name;

        public string Separator => Global.Separator;

        string Body { get; set; }

        string Format { get; set; }

        AlarmTemplateItem Global { get; set; }

        string Subject { get; set; }

        /// <summary>
        /// XML wins when both detections succeed.
        /// </summary>
        AlarmTemplateType Type => Xml == null ? (Format == null ? AlarmTemplateType.None : AlarmTemplateType.Format) : AlarmTemplateType.Xml;

        XmlDocument Xml { get; set; }

        #endregion
    }
}
