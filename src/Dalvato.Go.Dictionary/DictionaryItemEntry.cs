/*
 * Holds one dictionary text entry, keyed by an optional module id and either a numeric label id or
 * a string label key, and renders it as a '#'-separated line.
 */
namespace Dalvato.Go.Dictionary
{
    public struct DictionaryItemEntry
    {
        /// <summary>
        /// Each constructor sets one of LabelId and LabelKey and nulls the other, which ToString
        /// relies on to choose the label part.
        /// </summary>
        public DictionaryItemEntry(int? moduleId, int labelId, string text) : this()
        {
            this.ModuleId = moduleId;
            this.LabelId = labelId;
            this.LabelKey = null;
            this.Text = text;
        }

        public DictionaryItemEntry(int? moduleId, string labelKey, string text) : this()
        {
            this.ModuleId = moduleId;
            this.LabelId = null;
            this.LabelKey = labelKey;
            this.Text = text;
        }

        internal int? ModuleId { get; private set; }
        internal int? LabelId  { get; private set; }
        internal string Text   { get; private set; }
        internal string LabelKey { get; private set; }
        public override string ToString()
        {
            var moduleIdLiteral = this.ModuleId.HasValue ? this.ModuleId.Value.ToString() : "_";
            // A label key, when present, is used in place of the numeric id.
            var labelIdLiteral = LabelKey ?? LabelId.Value.ToString();
            // For example, a null module, label id 42 and text "Save" give "_#42#Save".
            return string.Format("{0}#{1}#{2}", moduleIdLiteral, labelIdLiteral, this.Text);
        }
    }
}
