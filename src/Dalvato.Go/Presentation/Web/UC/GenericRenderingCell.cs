/*
 * Per-record rendering unit that GenericItemBase.CreateCell fills. Its fixed settings come through
 * SchemaCell, while the per-record value, name, DOM id, disabled flag and nested rows are stored
 * on the cell. CellToHtml clears its own builder and writes an optional selectable anchor, then
 * the markup for the CellType, then the closing tags. Selected combines an explicit flag with the
 * schema item's SelectedKeys, depending on ReadFromPost.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Dalvato.Go.Dictionary;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class GenericRenderingCell
    {
        #region Fields

        private readonly StringBuilder _htmlStringBuilder;
        private bool _selected;

        #endregion Fields

        #region Ctor

        public GenericRenderingCell()
        {
            EverDisabled = false;
            SerializedData = string.Empty;
            CellCssClassByDataType = string.Empty;

            FirstRowText = string.Empty;
            DomId = string.Empty;
            Name = string.Empty;
            ValueToDisplay = string.Empty;
            ValueKey = string.Empty;

            _htmlStringBuilder = new StringBuilder();
            Rows = new List<GenericRenderingRow>();
            CellType = GenericRenderingCellType.Text;
        }

        #endregion Ctor

        #region Properties	
		
        public bool AddFirstRow { get; set; }

        public string Anchor { get; set; }

        public string CurrentCssClass
        {
            get
            {
                // A disabled cell takes the schema item's disabled class and ignores any
                // per-record class.
                var result = Disabled ? CellDisabledCssClass : CellCssClass;
                return result;
            }
        }

        public string CellCssClass
        {
            get
            {
                // A per-record class from the discriminator property wins; otherwise the schema
                // item's CellCssClass is used, with null turned into "".
                return CellCssClassByDataType != string.Empty ? CellCssClassByDataType : 
                    SchemaCell.CellCssClass ?? "";
            }
        }

        public string CellCssClassByDataType { get; set; }

        public string CellDisabledCssClass
        {
            get { return SchemaCell.CellDisabledCssClass ?? ""; }
        }

        public GenericRenderingCellType CellType { get; set; }

        /// <summary>
        /// Never below 1, so a scalar cell still counts as one line when
        /// GenericRenderingRow.MaxRowsCount sizes the row.
        /// </summary>
        public int ContainedRowsCount
        {
            get
            {
                return Rows.Count == 0 ? 1 : Rows.Count;
            }
        }

        public bool Disabled { get; set; }

        public string DomId { get; set; }

        public bool EverDisabled { get; set; }

        public GenericRenderingRow Father { get; set; }

        public string FirstRowText { get; set; }

        public bool HasHtmlLabel
        {
            get { return SchemaCell.HasHtmlLabel; }
        }

        public string HeaderText
        {
            get { return SchemaCell.HeaderText; }
        }

        public bool IsHeader
        {

            get { return SchemaCell.IsHeader; }
        }

        public bool IsInList
        {
            get { return SchemaCell.IsInList; }
        }

        public bool IsPassword { get; set; }

        public string Label
        {
            get { return SchemaCell.Label; }
        }

        public bool LabelOnTheLeft
        {
            get { return SchemaCell.LabelOnTheLeft; }
        }

        public string Name { get; set; }

        public string NestedTableCssClass
        {
            get { return SchemaCell.NestedTableCssClass; }
        }

        public byte RowCount { get; set; }

        public List<GenericRenderingRow> Rows { get; set; }

        /// <summary>
        /// Most getters read through this reference, so it must be set before the cell is used;
        /// CreateCell sets it in its object initializer.
        /// </summary>
        public GenericItemBase SchemaCell { get; set; }

        public bool Selectable
        {
            get { return SchemaCell.Selectable; }
        }

        /// <summary>
        /// The explicit flag counts only when the schema item does not read from the post.
        /// Otherwise checkboxes match Name and radios match ValueKey against SelectedKeys; for
        /// example, a radio with ValueKey "2" is checked when SelectedKeys contains "2". All other
        /// cell types are never selected through SelectedKeys.
        /// </summary>
        public bool Selected
        {
            get
            {
                if (!SchemaCell.ReadFromPost && _selected)
                {
                    return true;
                }
                switch (CellType)
                {
                    case GenericRenderingCellType.CheckBox:
                        return SchemaCell.SelectedKeys.Contains(Name);
                    case GenericRenderingCellType.Radio:
                        return SchemaCell.SelectedKeys.Contains(ValueKey);
                    default:
                        return false;
                }
            }
            set
            {
                _selected = value;
            }
        }

        public string SerializedData { get; set; }

        public byte Span
        {
            get { return SchemaCell.Span;}
        }

        public bool SpannedOnRecords
        {
            get { return SchemaCell.SpannedOnRecords; }
        }

        public string ValueKey { get; set; }

        public string ValueToDisplay { get; set; }

        private IEnumerable<GenericObject> GenericAvailableList
        {
            get { return SchemaCell.GenericAvailableList; }
        }

        #endregion

        #region Funzioni di output

        /// <summary>
        /// The builder is cleared first so repeated calls do not accumulate output. The prefix,
        /// inner and suffix order produces the nesting
        /// &lt;a&gt;&lt;label&gt;…&lt;/label&gt;&lt;/a&gt;.
        /// </summary>
        public string CellToHtml()
        {
            _htmlStringBuilder.Remove(0, _htmlStringBuilder.Length);
            ContentPrefixRendering();
            CellInnerHtml();
            ContentSuffixRendering();
            return (_htmlStringBuilder.ToString());
        }

        #endregion

        #region funzioni private di output inner HTML di una cella

        private void CellInnerHtml()
        {
            if (HasHtmlLabel)
            {
                _htmlStringBuilder.Append("<label>");
            }
            // This sanitized copy is what TextArea, TextBox and Link write; other cases use
            // ValueToDisplay or Label themselves.
            var value = SanitizationHelper.Sanitize(ValueToDisplay);
            var checkedAttribute = Selected ? "checked=\"checked\"" : "";


            switch (CellType)
            {
                case GenericRenderingCellType.DirectOutput:
                    _htmlStringBuilder.Append(Label);
                    break;

                case GenericRenderingCellType.Literal:
                    _htmlStringBuilder.Append(ValueToDisplay);
                    break;

                case GenericRenderingCellType.CheckBox:
                    _htmlStringBuilder.Append(LabelOnTheLeft
                                                  ? SanitizationHelper.Sanitize(Label) +
                                                    ("<input name=\"" + Name + "\" id=\"" + DomId + "\" value=\"" +
                                                     "on" + "\" type=\"checkbox\" " + checkedAttribute + " />")
                                                  : ("<input name=\"" + Name + "\" id=\"" + DomId + "\" value=\"" +
                                                     "on" + "\" type=\"checkbox\" " + checkedAttribute + " />") +
                                                    SanitizationHelper.Sanitize(Label));
                    break;

                case GenericRenderingCellType.Radio:
                    // Radios alone pick up the grid's ReadOnly flag, by adding a disabled
                    // attribute.
                    var disabled = SchemaCell.Grid().ReadOnly ? @"disabled=""disabled""" : "";
                    _htmlStringBuilder.Append("<input name=\"" + Name + "\" value=\"" + SanitizationHelper.Sanitize(ValueKey) +
                                              "\" id=\"" + SanitizationHelper.Sanitize(DomId) + "\" type=\"radio\" " + checkedAttribute + " " +
                                              disabled + "/>");
                    break;

                case GenericRenderingCellType.Select:
                    _htmlStringBuilder.Append("<select name=\"" + Name + "\" id=\"" + DomId + "\">");
                    // The optional placeholder option always carries the value -1, ahead of the
                    // real options.
                    if (AddFirstRow)
                    {
                        _htmlStringBuilder.Append("<option value=\"-1\">" +
                                                  SanitizationHelper.Sanitize(FirstRowText) +
                                                  "</option>");
                    }
                    // The options come from the schema item's list, so every cell of one select
                    // item offers the same choices.
                    foreach (var go in GenericAvailableList)
                    {
                        _htmlStringBuilder.Append((string.Format
                                                      ("<option value=\"{0}\">{1}</option>",
                                                       SanitizationHelper.Sanitize(Convert.ToString(go.Id)),
                                                       SanitizationHelper.Sanitize(go.Name))));
                    }
                    _htmlStringBuilder.Append("</select>");

                    break;

                case GenericRenderingCellType.TextArea:
                    _htmlStringBuilder.Append(string.Format("<textarea name=\"{0}\" id=\"{1}\" rows=\"{2}\" wrap=\"virtual\" >{3}</textarea>",
                                                            Name, DomId, RowCount, value));

                    break;

                case GenericRenderingCellType.TextBox:
                    // The value attribute is left out entirely when the sanitized value is empty.
                    var val = !string.IsNullOrEmpty(value) ? ("value=\"" + value + "\" ") : "";
                    var type = IsPassword ? "password" : "text";

                    _htmlStringBuilder.Append("<input type=\"" + type + "\" name=\"" + Name +
                                              "\" id=\"" + DomId + "\" " + val + "/>");
                    break;

                case GenericRenderingCellType.Text:
                    {
                        // A bindable text cell writes an empty label that carries DomId, instead
                        // of the label and value.
                        if (SchemaCell.IsBindable)
                        {
                            _htmlStringBuilder.Append("<label id=\"" + DomId + "\"></label>");
                        }
                        else
                        {
                            _htmlStringBuilder.Append(LabelOnTheLeft
                                                          ? SanitizationHelper.Sanitize(Label) +
                                                            SanitizationHelper.Sanitize(ValueToDisplay)
                                                          : SanitizationHelper.Sanitize(ValueToDisplay) +
                                                            SanitizationHelper.Sanitize(Label));
                        }
                        break;
                    }
                case GenericRenderingCellType.Link:
                    // Only a GenericLink schema item produces an anchor; a Link cell with any
                    // other schema item writes nothing.
                    if (SchemaCell is GenericLink)
                    {
                        _htmlStringBuilder.Append("<a name=\"" + Name + "\" id=\"" + DomId + "\" href=\"" + Anchor + "\">"
                                                  + value + "</a>");

                    }
                    break;
            }
            if (HasHtmlLabel)
            {
                _htmlStringBuilder.Append("</label>");
            }
        }

        private void ContentPrefixRendering()
        {
            if (Selectable)
            {
                _htmlStringBuilder.Append("<a href=\"#\">");
            }
            // The header label wraps the content only outside lists and only for non-bindable
            // items; ContentSuffixRendering closes it under the same condition.
            if (IsHeader && !IsInList && !SchemaCell.IsBindable)
            {
                _htmlStringBuilder.Append("<label>");
            }
        }

        private void ContentSuffixRendering()
        {
            if (IsHeader && !IsInList && !SchemaCell.IsBindable)
            {
                _htmlStringBuilder.Append("</label>");
            }
            if (Selectable)
            {
                _htmlStringBuilder.Append("</a>");
            }
        }

        #endregion
    }
}
