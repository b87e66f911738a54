using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Trace;


namespace Dalvato.Go.Business.Templates
{
    /// <summary>Represents an alarm message template item.</summary>
    public sealed class AlarmTemplateItem : IDeepCloneable<AlarmTemplateItem>
    {
        /// <summary>
        ///   Initializes a new instance of the <see cref="AlarmTemplateItem" /> class.
        /// </summary>
        /// <param name="tag">The tag associated with the item.</param>
        /// <param name="evaluation">The item's evaluation delegate.</param>
        public AlarmTemplateItem(string tag, AlarmMessageComposer evaluation)
        {
            Tag = tag;
            Truncate = NoMaximumLength;
            Name = string.Empty;
            Format = string.Empty;
            Separator = DefaultSeparator;
            IsGlobal = false;
            HiddenCharactersAfter = 0;
            _evaluation = evaluation;
        }

        /// <summary>The amount of hidden characters after the item</summary>
        public int HiddenCharactersAfter { get; set; }

        /// <summary>Indicates whether the template item is global.</summary>
        public bool IsGlobal { get; set; }

        /// <summary>The separator value for the item.</summary>
        public string Separator { get; set; }

        /// <summary>The item tag.</summary>
        public string Tag { get; private set; }

        /// <summary>
        ///   Creates a deep copy of the <see cref="AlarmTemplateItem"/> instance.
        /// </summary>
        /// <returns>The deep copy of the <see cref="AlarmTemplateItem"/> instance.</returns>
        public AlarmTemplateItem DeepClone()
        {
            // Separator and HiddenCharactersAfter are not copied, so the clone starts with the
            // constructor defaults: a newline separator and zero hidden characters.
            return new AlarmTemplateItem(Tag, _evaluation) { Format = Format, IsGlobal = IsGlobal, Name = Name, Truncate = Truncate };
        }

        /// <summary>The item format.</summary>
        internal string Format { get; set; }

        /// <summary>The item name.</summary>
        internal string Name { get; set; }

        /// <summary>The truncate value for the item.</summary>
        internal int Truncate { get; set; }

        /// <summary>
        ///   Evaluates the item given the <paramref name="data"/>.
        /// </summary>
        /// <param name="data">The alarm's event message data.</param>
        /// <param name="cultureCode"> </param>
        internal string Evaluate(AlarmContext data, CultureInfo cultureCode)
        {
            var evaluationResult = _evaluation(data, Format, cultureCode);

            // Any Truncate other than NoMaximumLength cuts the result with Left, so a Truncate of
            // 5 turns "Temperature" into "Tempe".
            return Truncate == NoMaximumLength ? evaluationResult : evaluationResult.Left(Truncate);
        }

        internal const string DefaultSeparator = "\n";

        /// <summary>
        /// The value -1 marks "no limit"; the parsers below fall back to it when a truncate value
        /// is missing or is not applied.
        /// </summary>
        internal const int NoMaximumLength = -1;

        private readonly AlarmMessageComposer _evaluation;
    }

    /// <summary>Exposes library APIs for alarm messages templates.</summary>
    public static class AlarmTemplateLibrary
    {
        /// <summary>Gets or sets ItemLibrary.</summary>
        public static IAlarmTemplateItemLibrary ItemLibrary { internal get; set; }

        /// <summary>Gets the templates list.</summary>
        public static List<AlarmMessageTemplate> Templates
        {
            get
            {
                // The lazy load and ClearCache share this lock, so a reload cannot interleave with
                // a reset. The returned list is the shared instance itself and is used outside the
                // lock.
                lock (Synch)
                {
                    if (_templates != null)
                    {
                        return _templates;
                    }

                    // The list is assigned before the folder is scanned, so if the scan throws,
                    // later calls return the partly filled list instead of retrying.
                    _templates = new List<AlarmMessageTemplate>();

                    if (!Directory.Exists(Paths.TemplateFolder))
                    {
                        Directory.CreateDirectory(Paths.TemplateFolder);
                    }

                    var templateFolder = new DirectoryInfo(Paths.TemplateFolder);

                    foreach (var file in templateFolder.GetFiles())
                    {
                        var template = new AlarmMessageTemplate(file.Name);

                        // Files that do not form a valid template are skipped without a trace, so
                        // a bad file only shows up as a missing template.
                        if (template.IsValid)
                        {
                            _templates.Add(template);
                        }
                    }

                    return _templates;
                }
            }
        }

        /// <summary>
        ///   Verifies whether the template of the specified name is composed by plain text.
        /// </summary>
        /// <param name="templateName">The template name.</param>
        /// <returns>The plain text template content if the specified template is a plain text document; otherwise <c>null</c>.</returns>
        internal static string CheckIfFormat(string templateName)
        {
            var completeTemplateName = templateName;

            // The extension check ignores case, so "Alarm.FRM" is not turned into "Alarm.FRM.frm",
            // while "Alarm" becomes "Alarm.frm".
            if (!completeTemplateName.ToLower().EndsWith(ExtensionFrm.ToLower()))
            {
                completeTemplateName += ExtensionFrm;
            }

            var templateFile = new FileInfo(Path.Combine(Paths.TemplateFolder, completeTemplateName));

            if (!templateFile.Exists)
            {
                return null;
            }

            string text;

            using (var reader = new StreamReader(templateFile.FullName))
            {
                text = reader.ReadToEnd();
            }

            return text;
        }

        /// <summary>
        ///   Verifies whether the template of the specified name is and XML document, and if so returns the XML document.
        /// </summary>
        /// <param name="templateName">The template name.</param>
        /// <returns>The XML document if the specified template is a well-formed XML; otherwise <c>null</c>.</returns>
        internal static XmlDocument CheckIfXml(string templateName)
        {
            try
            {
                var completeTemplateName = templateName;

                if (!completeTemplateName.ToLower().EndsWith(ExtensionXml.ToLower()))
                {
                    completeTemplateName += ExtensionXml;
                }

                var templateFile = new FileInfo(Path.Combine(Paths.TemplateFolder, completeTemplateName));

                if (!templateFile.Exists)
                {
                    return null;
                }

                var templateFilePath = templateFile.FullName;

                // A null resolver stops the load from fetching external DTDs or entities that the
                // file refers to.
                var template = new XmlDocument { XmlResolver = null };
                template.Load(templateFilePath);

                return template;
            }
            catch (Exception exc)
            {
                Tracer.Trace(TraceLevel.Errors, typeof(AlarmTemplateLibrary), "CheckIfXml(String)", new object[] { templateName }, "Error while guessing whether the alarm template named " + templateName + " is a well-formed XML.", exc);

                return null;
            }
        }

        /// <summary>
        ///   Clears the templates cache.
        /// </summary>
        public static void ClearCache()
        {
            lock (Synch)
            {
                _templates = null;
            }
        }

        /// <summary>
        ///   Sets the value of the the global tag <paramref name="global"/> after
        ///   evaluating the header of the XML natural message composition.
        /// </summary>
        /// <param name="xml">The XML node of the natural message composition header.</param>
        /// <param name="global">The global XML tag.</param>
        /// <param name="culture">The culture to be used"></param>
        internal static void FillGlobal(XmlNode xml, AlarmTemplateItem global, IFormatProvider culture)
        {
            global.Name = CheckAttribute(xml, ModifierName, string.Empty);

            // The global header always has truncate enabled, so a truncate attribute on it is
            // always applied.
            global.Truncate = CheckTruncateAttribute(xml, global, true, culture);

            global.Separator = CheckAttribute(xml, ModifierSeparator, AlarmTemplateItem.DefaultSeparator);
        }

        /// <summary>
        ///   Sets the value of the the global tag <paramref name="global"/> after
        ///   evaluating the first text of the format message.
        /// </summary>
        /// <param name="format">The message format.</param>
        /// <param name="global">The global XML tag.</param>
        /// <param name="culture">The culture to be used"></param>
        internal static void FillGlobal(string format, AlarmTemplateItem global, CultureInfo culture)
        {
            CheckFirstTemplateItem(format, global, culture, true);
        }

        /// <summary>
        ///   Recursive XML node processing for alarm message composition.
        /// </summary>
        /// <param name="builder">The string builder used for natural composition evalutation.</param>
        /// <param name="node">The current XML node.</param>
        /// <param name="eventData">The event message date, the source for the message declared in the template.</param>
        /// <param name="truncate">Indicates whether the resulting message should be truncated or not.</param>
        /// <param name="culture">The culture to be used"></param>
        internal static void RecursiveComposition(StringBuilder builder, XmlNode node, AlarmContext eventData, bool truncate, CultureInfo culture)
        {
            if (node.NodeType == XmlNodeType.Element)
            {
                // The library item is shared and is changed in place below, so attributes left
                // from an earlier element stay unless this element sets them again.
                var item = ItemLibrary[node.Name];

                if (item != null)
                {
                    item.Name = CheckAttribute(node, ModifierName, string.Empty);
                    item.Format = CheckAttribute(node, ModifierFormat, string.Empty);
                    item.Separator = CheckAttribute(node, ModifierSeparator, AlarmTemplateItem.DefaultSeparator);

                    item.Truncate = CheckTruncateAttribute(node, item, truncate, culture);

                    builder.Append(item.Evaluate(eventData, culture));
                    // Each item is followed by the separator read just above.
                    builder.Append(item.Separator);
                }
            }

            // Only element children are visited, so text nodes between tags never reach the
            // output.
            foreach (XmlNode currentNode in node.ChildNodes)
            {
                if (currentNode.NodeType == XmlNodeType.Element)
                {
                    RecursiveComposition(builder, currentNode, eventData, truncate, culture);
                }
            }
        }

        /// <summary>
        ///   Substitutes XML tags with the corresponding message composition.
        /// </summary>
        /// <param name="format">The message template in the FRM format.</param>
        /// <param name="eventData">The source data for the composition.</param>
        /// <param name="truncate">Indicates whether the composed message should be truncated not.</param>
        /// <param name="culture">The culture to be used"></param>
        /// <returns>The completed and evaluated natural message, <c>null</c> if there was a problem.</returns>
        internal static string SubstitutionComposition(string format, AlarmContext eventData, bool truncate, CultureInfo culture)
        {
            if (format == null)
            {
                return null;
            }

            foreach (var item in ItemLibrary)
            {
                // Each pass replaces the first occurrence of this item's tag. The loop ends when a
                // pass leaves the text unchanged, so "<a>x<a>" needs three passes: two
                // substitutions and one check. An item whose evaluated text contains its own tag
                // would never end the loop.
                while (true)
                {
                    // Modifiers are parsed again for each occurrence, so they do not carry over
                    // to later occurrences that do not set them.
                    var secondText = CheckFirstTemplateItem(format, item, culture, truncate).Evaluate(eventData, culture);

                    if (format == secondText)
                    {
                        break;
                    }

                    format = secondText;
                }
            }

            return format;
        }

        /// <summary>
        ///   Checks the existance of the the specified attribute modifier in the given XML <paramref name="node"/>.
        /// </summary>
        /// <param name="node">The node to verify.</param>
        /// <param name="modifier">The modifier value.</param>
        /// <param name="defaultIfNotFound">The value returned in case the attribute modifier is not found.</param>
        /// <returns>The value of the attribute modifier if found, otherwise <paramref name="defaultIfNotFound"/>.</returns>
        private static string CheckAttribute(XmlNode node, string modifier, string defaultIfNotFound)
        {
            if (node.Attributes == null)
            {
                return defaultIfNotFound;
            }

            var attribute = node.Attributes.GetNamedItem(modifier);

            if (attribute == null)
            {
                return defaultIfNotFound;
            }

            return attribute.Value;
        }

        /// <summary>
        ///   Pre-evaluates the first item in <paramref name="text"/>, which is a template int the form.
        /// </summary>
        /// <param name="text">The text for pre-evaluation.</param>
        /// <param name="item">The template item for evaluation.</param>
        /// <param name="culture">The culture to be used"></param>
        /// <param name="truncate">Indicates whether the resulting message should be truncated or not.</param>
        /// <returns>The evaluates template item.</returns>
        private static TextEvaluation CheckFirstTemplateItem(string text, AlarmTemplateItem item, CultureInfo culture, bool truncate)
        {
            // The match is ordinal and not anchored, so a tag that is a prefix of another tag name
            // also matches inside that longer tag.
            var start = text.IndexOf(@"<" + item.Tag, StringComparison.Ordinal);

            if (start == -1)
            {
                return new TextEvaluation(text);
            }

            var temp = start + item.Tag.Length;

            // The search for '>' starts after the tag name, so if no '>' follows, IndexOf returns
            // -1 and end points at the character just before the tag name.
            var end = (text.ChopLeft(temp).IndexOf('>')) + temp;

            // The tag name and the "<" plus one following character are dropped, and the ">" is
            // cut off, leaving only the attribute text, e.g. "<Time format="HH">" gives
            // "format="HH"".
            var modifiers = GetModifiers((text.Substring(start, end - start + 1)).ChopLeft(item.Tag.Length + 2).ChopRight(1));

            // A tag with modifiers that cannot be parsed is left in the text unchanged, which also
            // ends the substitution loop for this item.
            if (modifiers == null)
            {
                return new TextEvaluation(text);
            }

            item.Name = string.Empty;
            item.Format = string.Empty;
            item.Truncate = AlarmTemplateItem.NoMaximumLength;

            foreach (var pair in modifiers)
            {
                var secondItem = pair.SecondItem;

                switch (pair.FirstItem)
                {
                    case ModifierName:
                        item.Name = secondItem;
                        break;

                    case ModifierFormat:
                        item.Format = secondItem;
                        break;

                    case ModifierTruncate:
                        // Digits are kept before parsing, so "12 chars" gives 12. A value with no
                        // digits gives -1, which also means no limit.
                        item.Truncate = truncate ? secondItem.DigitsOnly(culture).TryParse(-1, culture) : AlarmTemplateItem.NoMaximumLength;
                        break;

                    case ModifierSeparator:
                        item.Separator = secondItem;
                        break;
                }
            }

            var prologue = text.Left(start);
            // HiddenCharactersAfter also removes that many characters after the closing '>' from
            // the output.
            var epilogue = text.Right(text.Length - end - 1 - item.HiddenCharactersAfter);

            return new TextEvaluation(prologue, item, epilogue);
        }

        /// <summary>
        ///   Verifies the Truncate attribute.
        /// </summary>
        /// <param name="node">The node for evaluation.</param>
        /// <param name="item">The item for evaluation.</param>
        /// <param name="truncate">Character truncatation will be performed.</param>
        /// <param name="culture">Culture for truncating.</param>
        /// <returns>The value of the attribute or default value when it is not found.</returns>
        private static int CheckTruncateAttribute(XmlNode node, AlarmTemplateItem item, bool truncate, IFormatProvider culture)
        {
            var attribute = node.Attributes?.GetNamedItem(ModifierTruncate);

            if (attribute == null)
            {
                return AlarmTemplateItem.NoMaximumLength;
            }

            if (!truncate)
            {
                return AlarmTemplateItem.NoMaximumLength;
            }

            var error = false;
            // Values must lie between 0 and int.MaxValue. A bad value falls back to no limit and
            // is only traced as a warning.
            var value = attribute.Value.TryParse(0, int.MaxValue, AlarmTemplateItem.NoMaximumLength, ref error, culture);

            if (error)
            {
                Tracer.Trace(TraceLevel.Warnings, typeof(AlarmMessageTemplate), "CheckTruncateAttribute(XmlNode node, AlarmTemplateItem item, Boolean truncate, CultureInfo culture)", new object[] { node, item, truncate, culture }, "Error parsing the Truncate attribute granter.");
            }

            return value;
        }

        /// <summary>
        ///   Gets a list of modifiers given a XML tag string.
        /// </summary>
        /// <param name="text">The XML tag string.</param>
        /// <returns>The list of modifier value parsed from the string if successfull, <c>null</c> otherwise.</returns>
        private static IEnumerable<Pair<string, string>> GetModifiers(string text)
        {
            var result = new List<Pair<string, string>>();
            text = text.Trim();

            // An empty attribute text gives an empty list, not null, so a bare tag is still
            // replaced.
            if (text == string.Empty)
            {
                return new List<Pair<string, string>>();
            }

            Pair<string, string> pair = null;
            // The flag has three values: null means keep scanning, true means the text ended in an
            // unexpected place and the parse fails, and false means the text ended right after a
            // value and the parse succeeds.
            bool? stop = null;

            var i = 0;

            while (i < text.Length)
            {
                var symbol = text[i];
                var modifierName = "";

                while (char.IsLetterOrDigit(symbol))
                {
                    modifierName += symbol;

                    if (Next(text, ref i, ref symbol))
                    {
                        stop = true;
                        break;
                    }
                }

                if (stop != null)
                {
                    break;
                }

                // Names are compared in lower case, so "FORMAT" is accepted and stored as
                // "format". An unknown name fails the whole tag.
                if (!Modifiers.Contains(modifierName.ToLower()))
                {
                    stop = true;
                    break;
                }

                if (pair != null)
                {
                    result.Add(pair);
                }

                pair = new Pair<string, string>(modifierName.ToLower(), "");

                while (char.IsWhiteSpace(symbol) || symbol == '=')
                {
                    if (Next(text, ref i, ref symbol))
                    {
                        stop = true;
                        break;
                    }
                }

                if (stop != null)
                {
                    break;
                }

                var completeModifier = symbol == '\"';
                var modifierValue = "";

                if (completeModifier)
                {
                    if (Next(text, ref i, ref symbol))
                    {
                        stop = true;
                        break;
                    }

                    while (symbol != '\"')
                    {
                        modifierValue += symbol;

                        if (Next(text, ref i, ref symbol))
                        {
                            stop = false;
                            break;
                        }
                    }

                    if (Next(text, ref i, ref symbol))
                    {
                        stop = false;
                    }
                }
                else
                {
                    while (!char.IsWhiteSpace(symbol))
                    {
                        modifierValue += symbol;

                        if (Next(text, ref i, ref symbol))
                        {
                            stop = false;
                            break;
                        }
                    }
                }

                // The value is put back in quotes so FromCodeToMemory reads it as a quoted
                // literal; an unquoted value such as 12 becomes "12".
                modifierValue = "\"" + modifierValue + "\"";

                pair.SecondItem = modifierValue.FromCodeToMemory();

                if (stop != null)
                {
                    break;
                }

                while (char.IsWhiteSpace(symbol))
                {
                    if (Next(text, ref i, ref symbol))
                    {
                        stop = true;
                        break;
                    }
                }

                if (stop != null)
                {
                    break;
                }
            }

            if (pair != null)
            {
                result.Add(pair);
            }

            // Only input that ends right after a value gives a list. Trailing spaces were trimmed
            // above, so reaching the end anywhere else returns null.
            return stop != null && !stop.Value ? result : null;
        }

        /// <summary>
        ///   Increases the variable <paramref name="i"/> and set the variable <paramref name="c"/> to the <paramref name="i"/>-th character in the string <paramref name="text"/>.
        /// </summary>
        /// <param name="text">The text or string in which the character will be extracted.</param>
        /// <param name="i">The character's index parameter.</param>
        /// <param name="c">The extracted character.</param>
        /// <returns><c>true</c> if the end of the text is reached or there is an error, <c>false</c> otherwise.</returns>
        private static bool Next(string text, ref int i, ref char c)
        {
            try
            {
                i++;

                // Reaching the end leaves c at the last character read, and callers rely on that
                // for their loop conditions.
                if (i >= text.Length)
                {
                    return true;
                }

                c = text[i];

                return false;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>The evaluated text structure.</summary>
        private struct TextEvaluation
        {
            /// <summary>
            ///   Initializes a new instance of the <see cref="TextEvaluation" /> structure.
            /// </summary>
            /// <param name="text">The text evaluated.</param>
            public TextEvaluation(string text) : this()
            {
                Prologue = text;
                Item = null;
                Epilogue = "";
            }

            /// <summary>
            ///   Initializes a new instance of the <see cref="TextEvaluation" /> structure.
            /// </summary>
            /// <param name="prologue">The text that comes before the XML item, that is, the prologue.</param>
            /// <param name="item">The item XML item.</param>
            /// <param name="epilogue">The text that comes after the XML item, that is, the epilogue.</param>
            public TextEvaluation(string prologue, AlarmTemplateItem item, string epilogue) : this()
            {
                Prologue = prologue;
                Epilogue = epilogue;
                Item = item;
            }

            /// <summary>
            ///   Evaluates the full text.
            /// </summary>
            /// <returns><c>prologue + item + epilogue</c> if the item exists; <c>prologue + epilogue</c> otherwise.</returns>
            public string Evaluate(AlarmContext data, CultureInfo culture)
            {
                return Item == null ? Prologue + Epilogue : Prologue + Item.Evaluate(data, culture) + Epilogue;
            }

            /// <summary>
            ///   The epilogue text.
            /// </summary>
            private string Epilogue { get; }

            /// <summary>The evaluated item.</summary>
            private AlarmTemplateItem Item { get; }

            /// <summary>The prologue text.</summary>
            private string Prologue { get; }
        }

        /// <summary>List of supported modifiers.</summary>
        private static readonly string[] Modifiers =
        {
            ModifierFormat,
            ModifierName,
            ModifierTruncate,
            ModifierSeparator
        };

        /// <summary>Object for synchronization.</summary>
        private static readonly object Synch = new object();

        private const string ExtensionFrm = ".frm";
        private const string ExtensionXml = ".xml";
        private const string ModifierFormat = "format";
        private const string ModifierName = "name";
        private const string ModifierSeparator = "separator";
        private const string ModifierTruncate = "truncate";

        private static List<AlarmMessageTemplate> _templates;
    }
}
