/*
 * Models one cell of a generic grid and turns it into an HTML fragment. A schema item (SchemaCell)
 * supplies most display settings, and the cell exposes them through read-through properties.
 * Per-instance values such as Name, DomId, ValueKey and ValueToDisplay are set on the cell itself.
 * CellToHtml clears a StringBuilder that is reused between calls, then appends the opening
 * wrappers, the type-specific inner markup and the closing wrappers, in that order. A cell can
 * contain nested rows, and its selected state comes either from a stored flag or from the keys the
 * schema read from the post.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class GenericRenderingCell
    {
        public string ValueKey { get; set; }
        public string ValueToDisplay { get; set; }

        /// <summary>
        /// Supplies the options that a Select cell lists, in the order the schema enumerates them.
        /// </summary>
        private IEnumerable<GenericObject> GenericAvailableList
        {
            get { return SchemaCell.GenericAvailableList; }
        }

        public Boolean Selected
        {
            get
            {
                // A stored true flag wins only when the schema is not reading from the post. In
                // every other case the post keys decide, including when the flag is false.
                if (!SchemaCell.ReadFromPost && _selected) //read directly what I saved earlier
                    return true;

                switch (CellType) //otherwise look at the values read from Post
                {
                    case GenericRenderingCellType.CheckBox:
                        // A checkbox is matched by its field Name. For example, Name "chk3" is
                        // selected when SelectedKeys contains "chk3".
                        return SchemaCell.SelectedKeys.Contains(Name);
                    case GenericRenderingCellType.Radio:
                        // Radio buttons in one group share a Name, so a radio is matched by its
                        // own ValueKey instead.
                        return SchemaCell.SelectedKeys.Contains(ValueKey);
                }

                // Cell types other than CheckBox and Radio are never reported as selected from the
                // post.
                return false;
            }
            set
            {
                _selected = value;
            }
        }
        public Boolean IsPassword { get; set; }
        public String Name { get; set; }
        public String Anchor { get; set; }
        public String DomId { get; set; }

        public Boolean AddFirstRow { get; set; }
        public String FirstRowText { get; set; }

        public byte RowCount { get; set; }


        public GenericRenderingCellType CellType
        {
            get;
            set;
        }

        public bool Disabled { get; set; }

        public GenericRenderingRow Father
        {
            get;
            set;
        }

        public List<GenericRenderingRow> Rows
        {
            get;
            set;
        }

        /// <summary>
        /// Returns at least 1, so a cell without nested rows still takes one row. For example, 0
        /// rows gives 1 and 3 rows gives 3. GenericRenderingRow.MaxRowsCount relies on this.
        /// </summary>
        public int ContainedRowsCount
        {
            get
            {
                return Rows.Count == 0 ? 1 : Rows.Count;
            }
        }

        public GenericItemBase SchemaCell
        {
            get;
            set;
        }

        /// <summary>
        /// The builder is shared by every CellToHtml call on this instance, which is why it is
        /// emptied at the start of each call.
        /// </summary>
        private readonly StringBuilder _htmlStringBuilder;


        public string CellCssClassByDataType { get; set; }

        public String CellCssClass
        {
            get
            {
                // Only the exact empty string falls back to the schema class. Any other value,
                // including null, is returned as it is.
                if (CellCssClassByDataType!=string.Empty)
                {
                    return CellCssClassByDataType;
                }
                else
                {
                    return SchemaCell.CellCssClass ?? "";
                }
            }
        }

        public String CellDisabledCssClass
        {
            get
            {
                return SchemaCell.CellDisabledCssClass ?? "";
            }
        }

        /// <summary>
        /// if true, this cell is spanned on all the rows of the father table
        /// </summary>
        public bool SpannedOnRecords
        {
            get { return SchemaCell.SpannedOnRecords; }
        }


        public byte Span
        {
            get { return SchemaCell.Span; }
        }


        public bool EverDisabled { get; set; }

        public String SerializedData { get; set; }

        private Boolean _selected;

        #region Equivalent GenericItemBase property

        public String HeaderText
        {
            get { return SchemaCell.HeaderText; }
        }

        public Boolean IsHeader
        {
            get { return SchemaCell.IsHeader; }
        }

        public Boolean IsInList
        {
            get { return SchemaCell.IsInList; }
        }

        public Boolean Selectable
        {
            get { return SchemaCell.Selectable; }
        }

        public string Label
        {
            get { return SchemaCell.Label; }
        }

        public bool LabelOnTheLeft
        {
            get { return SchemaCell.LabelOnTheLeft; }
        }

        public bool HasHtmlLabel
        {
            get { return SchemaCell.HasHtmlLabel; }
        }

        public string NestedTableCssClass
        {
            get { return SchemaCell.NestedTableCssClass; }
        }

        #endregion

        /// <summary>
        /// Every string property starts empty rather than null, so the format and concatenation
        /// calls below never receive null from these fields. The cell type defaults to Text.
        /// </summary>
        public GenericRenderingCell()
        {
            EverDisabled = false;
            SerializedData = String.Empty;
            CellCssClassByDataType = String.Empty;
            FirstRowText = String.Empty;
            DomId = String.Empty;
            Name = String.Empty;
            ValueToDisplay = String.Empty;
            ValueKey = String.Empty;
            _htmlStringBuilder = new StringBuilder();
            Rows = new List<GenericRenderingRow>();

            CellType = GenericRenderingCellType.Text;  //preset the property
        }

        public String CellToHtml()
        {
            // Empties the builder so that output from an earlier call does not carry over.
            _htmlStringBuilder.Remove(0,_htmlStringBuilder.Length);

            ContentPrefixRendering();

            CellInnerHtml();

            // The suffix closes the wrappers in the reverse order the prefix opened them: label
            // first, then anchor.
            ContentSuffixRendering();

            return _htmlStringBuilder.ToString();
        }

        void CellInnerHtml()
        {
            // The optional label wrapper surrounds only the inner control, inside any anchor or
            // header label added by the prefix.
            if (HasHtmlLabel)
                _htmlStringBuilder.Append("<label>");

            switch (CellType)
            {
                case GenericRenderingCellType.DirectOutput:
                    // DirectOutput appends the schema Label as it is, with no encoding or
                    // sanitizing.
                    _htmlStringBuilder.Append(Label);

                    break;

                case GenericRenderingCellType.Literal:
                    _htmlStringBuilder.Append(SanitizationHelper.Sanitize(ValueToDisplay));
                    break;

                case GenericRenderingCellType.CheckBox:
                    // LabelOnTheLeft only changes whether the HTML-encoded label comes before or
                    // after the input. The checked attribute follows Selected.
                    if (LabelOnTheLeft)
                        _htmlStringBuilder.AppendFormat(Selected ? "{0}<input name=\"{1}\" id=\"{2}\" value=\"on\" type=\"checkbox\" checked=\"checked\" />"
                                                                 : "{0}<input name=\"{1}\" id=\"{2}\" value=\"on\" type=\"checkbox\"/>",
                                                                 HttpUtility.HtmlEncode(Label), Name, DomId);
                    else
                        _htmlStringBuilder.AppendFormat(Selected ? "<input name=\"{0}\" id=\"{1}\" value=\"on\" type=\"checkbox\" checked=\"checked\" />{2}"
                                                                 : "<input name=\"{0}\" id=\"{1}\" value=\"on\" type=\"checkbox\" />{2}",
                                                                 Name, DomId, HttpUtility.HtmlEncode(Label));
                    break;

                case GenericRenderingCellType.Radio:

                    // Radios are disabled whenever the owning grid is read-only. Other input types
                    // do not check this here.
                    string disablefix = SchemaCell.Grid().ReadOnly ? "disabled=\"disabled\"" : "";

                    _htmlStringBuilder.AppendFormat(Selected ? "<input name=\"{0}\" value=\"{1}\" id=\"{2}\" type=\"radio\" checked=\"checked\" {3}/>"
                                                             : "<input name=\"{0}\" value=\"{1}\" id=\"{2}\" type=\"radio\" {3}/>",
                                                             Name, HttpUtility.HtmlAttributeEncode(ValueKey), HttpUtility.HtmlAttributeEncode(DomId), disablefix);
                    break;

                case  GenericRenderingCellType.Select:
                    _htmlStringBuilder.AppendFormat("<select name=\"{0}\" id=\"{1}\">", Name, DomId);
                    if (AddFirstRow)
                    {
                        // The optional placeholder option always uses the value -1, set apart from
                        // the real item Ids.
                        _htmlStringBuilder.AppendFormat("<option value=\"-1\">{0}</option>", HttpUtility.HtmlEncode(FirstRowText));
                    }

                    foreach (GenericObject genericCell in GenericAvailableList)
                    {
                        // Writes one option for each available item, with its Id as the value and
                        // its HTML-encoded Name as the text. No option is marked selected here.
                        _htmlStringBuilder.AppendFormat("<option value=\"{0}\">{1}</option>", genericCell.Id, HttpUtility.HtmlEncode(genericCell.Name));
                    }

                    _htmlStringBuilder.Append("</select>");

                    break;

                case GenericRenderingCellType.TextArea:
                    // RowCount is a byte, so the rows attribute ranges from 0 to 255.
                    _htmlStringBuilder.AppendFormat("<textarea name=\"{0}\" id=\"{1}\" rows=\"{2}\" wrap=\"virtual\" >{3}</textarea>",
                                                    Name, DomId, RowCount, HttpUtility.HtmlEncode(ValueToDisplay));
                    break;

                case GenericRenderingCellType.TextBox:
                    _htmlStringBuilder.AppendFormat(IsPassword 
                                                    ? "<input type=\"password\" name=\"{0}\" id=\"{1}\" value=\"{2}\" />" 
                                                    : "<input type=\"text\" name=\"{0}\" id=\"{1}\" value=\"{2}\" />",
                                                    Name, DomId, HttpUtility.HtmlEncode(ValueToDisplay));
                    
                    break;

                case GenericRenderingCellType.Text:
                    // A bindable text cell renders an empty label that carries only its DomId, so
                    // no value text is written on the server.
                    if (SchemaCell.IsBindable)
                    {
                        _htmlStringBuilder.AppendFormat("<label id=\"{0}\"></label>", DomId);
                    }
                    else
                    {
                        // Label and value are joined before encoding, in the order LabelOnTheLeft
                        // chooses. For example, Label "Qty: " and value "5" give "Qty: 5" when the
                        // label is on the left.
                        _htmlStringBuilder.Append(LabelOnTheLeft ? HttpUtility.HtmlEncode(Label + ValueToDisplay)
                                                                 : HttpUtility.HtmlEncode(ValueToDisplay + Label));
                    }
                    break;

                case GenericRenderingCellType.Link:
                    GenericLink genLink = SchemaCell as GenericLink;
                    // A Link cell whose schema item is not a GenericLink renders nothing inside
                    // its wrappers.
                    if (genLink != null)
                    {
                        _htmlStringBuilder.AppendFormat("<a name=\"{0}\" id=\"{1}\" href=\"{2}\">{3}</a>", Name, DomId, HttpUtility.HtmlAttributeEncode(Anchor), HttpUtility.HtmlEncode(ValueToDisplay));
                    }

                    break;

                default:
                    break;
            }


            if (HasHtmlLabel)
                _htmlStringBuilder.Append("</label>");
        }

        private void ContentSuffixRendering()
        {
            // This condition matches the one in ContentPrefixRendering, so every label opened
            // there is closed here.
            if (IsHeader && !IsInList &&!SchemaCell.IsBindable)         //C'è etichetta?
                _htmlStringBuilder.Append("</label>");

            if (Selectable)
                _htmlStringBuilder.Append("</a>");  

        }

        private void ContentPrefixRendering()
        {
            // Selectable cells are wrapped in an anchor with href "#", opened before the header
            // label so that it nests outside it.
            if (Selectable)
                _htmlStringBuilder.Append("<a href=\"#\">");
            
            if (IsHeader && !IsInList && !SchemaCell.IsBindable)
                _htmlStringBuilder.Append("<label>");
        }

    }
}
