/*
 * Abstract base for a grid cell template. CreateCell reads the property named by FieldName from a
 * data object by reflection, formats it through the dictionary or with culture-aware formatting,
 * and returns a GenericRenderingCell. A null value or a list value instead expands the child
 * GenericContainer templates into sub-rows. Subclasses set the cell type, name, DOM id and
 * posted-value mapping through four abstract hooks. The class can also collect values posted under
 * the item's name into SelectedKeys, and turn an AvailableList of objects into GenericObject
 * id/name pairs.
 */
namespace Dalvato.Go.Presentation.Web.UC
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(false)]
    public abstract class GenericItemBase : WebUserControl, IGenericElement
    {
        #region Fields

        private List<object> _availableList;
        private readonly StringBuilder _htmlStringBuilder;

        protected Literal litOutput;

        #endregion Fields

        #region Constructors

        protected GenericItemBase()
        {
            ModuleId = 1;
            Localized = false;
            CellCssClassDiscriminatorPropertyName = string.Empty;
            _htmlStringBuilder = new StringBuilder();
            GenericAvailableList = new List<GenericObject>();
            SelectedKeys = new List<string>();

            // By default, available-list entries are keyed by an "Id" property and displayed by a
            // "Name" property.
            LabelOnTheLeft = true;
            PropertyKey = "Id";
            PropertyToDisplay = "Name";
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Assigning the list rebuilds GenericAvailableList at once, so PropertyKey and
        /// PropertyToDisplay must already hold their final values.
        /// </summary>
        public List<object> AvailableList
        {
            set
            {
                _availableList = value;
                CreateGenericAvailableList();
            }
        }

        public string Anchor { get; set; }
        public string CellCssClass { get; set; }
        public string CellCssClassDiscriminatorPropertyName { get; set; }
        public string CellDisabledCssClass { get; set; }
        public string DisablingFieldName { get; set; }
        public GenericContainer FatherContainer
        {
            get
            {
                return (GenericContainer)Father();
            }
        }
        public string FieldName { get; set; }
        public string FormatString { get; set; }
        public List<GenericObject> GenericAvailableList { get; private set; }
        public bool HasHtmlLabel { get; set; }
        public string HeaderText { get; set; }
        public bool IsHeader { get; set; }
        
        public bool IsInList
        {
            get
            {
                return Grid().IsList;
            }
        }

        public bool IsBindable { get; set; }

        public string Label { get; set; }
        public bool LabelOnTheLeft { get; set; }
        public bool Localized { get; set; }
        public int ModuleId { get; set; }
        public string NestedTableCssClass { get; set; }
        public string PropertyKey { get; set; }
        public string PropertyToDisplay { get; set; }
        public bool ReadFromPost { get; set; }
        public bool Selectable { get; set; }
        public List<String> SelectedKeys { get; set; }
        public byte Span { get; set; }
        public bool SpannedOnRecords { get; set; }


        #endregion Properties

        #region Methods

        /// <summary>
        /// A single item instance builds cells for every row, so per-call state such as
        /// DataFormattedValue is reset for each object. With a null object, no property is read,
        /// and the cell goes down the child-container path with null data.
        /// </summary>
        public GenericRenderingCell CreateCell(object o, GenericRenderingRow fatherRow)
        {
            var cell = new GenericRenderingCell()
                {
                    SchemaCell = this,
                    Father = fatherRow
                };
            object ol = null;
            if (o != null)
            {
                if (Selectable && Grid().Transformer != null)
                {
                    try
                    {
                        // If the transformer or serializer throws, SerializedData stays unset and
                        // the cell is still built.
                        cell.SerializedData = Serialize(Grid().Transformer(o));
                    }
                    catch
                    {
                    }
                }

                DataFormattedValue = "";

                _htmlStringBuilder.Remove(0, _htmlStringBuilder.Length);

                var type = o.GetType();

                if (CellCssClassDiscriminatorPropertyName != string.Empty)
                {
                    ol = GenericGrid.GetFieldValue(CellCssClassDiscriminatorPropertyName, o, type);
                    if (ol != null)
                        cell.CellCssClassByDataType = (string)ol;
                }

                // A false value disables both the cell and its row. A true or null value leaves
                // them enabled.
                if (!string.IsNullOrEmpty(DisablingFieldName))
                {
                    ol = GenericGrid.GetFieldValue(DisablingFieldName, o, type);
                    if (ol != null)
                        if (!((bool)ol))
                        {
                            cell.Disabled = true;
                            cell.Father.Disabled = true;
                        }
                }

                if (!string.IsNullOrEmpty(FieldName))
                    ol = GenericGrid.GetFieldValue(FieldName, o, type);
                else
                    ol = null;
            }

            // When there is no value (no FieldName, a missing property or a null property), the
            // subclass hook still runs. Each child container also adds a sub-row built from the
            // same parent object, which lets one item group several sub-columns.
            if (ol == null)
            {
                SetItemSpecificProperty(cell);

                foreach (var item in Controls)
                {
                    try
                    {
                        var container = item as GenericContainer;
                        if (container != null)
                        {
                            var rowToAdd = container.CreateRow(o);
                            cell.Rows.Add(rowToAdd);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                Type type = ol.GetType();
                object result;

                Type[] ifaces = type.GetInterfaces();

                // The value's text is used as a dictionary key for the session culture, and the
                // translated text is displayed.
                if (Localized)
                {
                    DataFormattedValue = ol.ToString();
                    DataFormattedValue = Dictionary.DictionaryFacade.GetDictionaryItem(SessionHelper.CultureCode, DataFormattedValue);
                }
                else
                {
                    // IFormattable values such as numbers and dates use FormatString, or "G" when
                    // it is empty. For example, decimal 1234.5 with "N2" under en-US gives
                    // "1,234.50".
                    result = GetInterface(ifaces, "IFormattable");
                    if (result != null)
                    {
                        //GET CULTURE INFO
                        var ci = new System.Globalization.CultureInfo(SessionHelper.CultureCode);
                        //SET FORMAT STRING
                        var format = !string.IsNullOrEmpty(FormatString) ? FormatString : "G";
                        DataFormattedValue = ((IFormattable)ol).ToString(format, ci);
                    }
                    else
                        DataFormattedValue = ol.ToString();
                }

                cell.ValueToDisplay = DataFormattedValue;

                // A value implementing a non-generic interface named IList (arrays, List<T>)
                // becomes sub-rows. Strings do not implement it, so they stay leaf values.
                result = GetInterface(ifaces, "IList");

                if (result == null)
                {
                    SetItemSpecificProperty(cell);
                }
                else
                {
                    // Each element paired with each child container yields one sub-row. Only the
                    // very first sub-row's Disabled flag is copied to the cell and its row.
                    cell.ValueToDisplay = string.Empty;
                    var rownum = 0;
                    foreach (var o1 in (System.Collections.IEnumerable)ol)
                    {
                        foreach (var item in Controls)
                        {
                            try
                            {
                                var container = item as GenericContainer;
                                if (container != null)
                                {
                                    var rowToAdd = container.CreateRow(o1);
                                    cell.Rows.Add(rowToAdd);
                                    rownum++;
                                    if (rownum == 1)
                                    {
                                        if (rowToAdd.Disabled)
                                        {
                                            cell.Disabled = true;
                                            cell.Father.Disabled = true;
                                        }
                                    }
                                }
                            }
                            catch (Exception exc)
                            {
                            }
                        }
                    }
                }
            }

            // The posted value under the subclass's item name is mapped by GetDataToForward and
            // added to SelectedKeys once; duplicates are skipped.
            if (ReadFromPost)
            {
                var fieldName = GetItemName(cell);
                var dataFromPost = Request.Form.Get(fieldName);
                if (dataFromPost != null)
                {
                    var dataToForward = GetDataToForward(dataFromPost, cell);
                    if (!SelectedKeys.Contains(dataToForward))
                        SelectedKeys.Add(dataToForward);
                }
            }

            return cell;
        }

        public GenericGrid Grid()
        {
            return ((IGenericElement)Parent).Grid();
        }

        public IGenericElement Father()
        {
            return (IGenericElement)Parent;
        }

        /// <summary>
        /// The name is built from the parent chain when the grid has data. For example, in a list
        /// grid an item with FieldName "Price" directly under a container gives "drl_Price", and
        /// under an item with FieldName "Lines" it gives "drl_Lines_Price".
        /// </summary>
        public string StructuredControlName()
        {
            if (!Grid().IsDataBounded())
                return ID;

            var fatherName = Father().StructuredControlName();
            return FieldName != null ? fatherName + "_" + FieldName : fatherName;
        }

        private string DataFormattedValue { get; set; }

        protected abstract string GetDataToForward(string dataFromPost, GenericRenderingCell cell);

        protected abstract string GetItemId(GenericRenderingCell cell);

        protected abstract string GetItemName(GenericRenderingCell cell);

        protected abstract void SetItemSpecificProperty(GenericRenderingCell cell);

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        private static string Serialize(object o)
        {
            var javaScriptSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            return javaScriptSerializer.Serialize(o);
        }

        private void CreateGenericAvailableList()
        {
            GenericAvailableList.Clear();

            // An empty source leaves the list cleared and adds no entries.
            if (_availableList.Count <= 0)
                return;

            foreach (var o in _availableList)
            {
                var beanType = o.GetType();

                var propertyInfo = beanType.GetProperty(PropertyKey);
                // A null key becomes an empty string, and a null or missing display value falls
                // back to the key. A missing key property throws a NullReferenceException here.
                var propertyValue = propertyInfo.GetValue(o, null) ?? string.Empty;

                propertyInfo = string.IsNullOrEmpty(PropertyToDisplay) ? null : beanType.GetProperty(PropertyToDisplay);
                var propertyValueToDisplay = propertyInfo?.GetValue(o, null) ?? propertyValue;

                GenericAvailableList.Add(new GenericObject(propertyValue, propertyValueToDisplay.ToString()));
            }
        }

        /// <summary>
        /// The match is on the simple type name only, so the generic IList&lt;T&gt; (whose Name is
        /// "IList`1") does not match "IList".
        /// </summary>
        private static Type GetInterface(IEnumerable<Type> interfaces, string interfaceName)
        {
            return interfaces.FirstOrDefault(type => type.Name == interfaceName);
        }

        #endregion Methods
    }
}
