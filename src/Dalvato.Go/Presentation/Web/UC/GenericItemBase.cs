/*
 * Turns one schema item of a generic grid into GenericRenderingCell objects. CreateCell reads
 * values from a data object by reflection through GenericGrid.GetFieldValue and formats them. It
 * then either fills the cell through the SetItemSpecificProperty hook or builds nested rows from
 * child GenericContainer controls. Subclasses choose the cell type and supply the name, DOM id and
 * posted value through GetItemName, GetItemId and GetDataToForward. With ReadFromPost set, posted
 * values are added to SelectedKeys, which GenericRenderingCell.Selected later checks. Assigning
 * AvailableList rebuilds GenericAvailableList, the key/name pairs that select cells render as
 * options.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;

namespace Dalvato.Go.Presentation.Web.UC
{
    /// <summary>
    /// ParseChildren(false) makes nested markup become child controls, which is how the
    /// GenericContainer children that CreateCell walks through Controls get attached.
    /// </summary>
    [ParseChildren(false)]
    public class GenericItemBase : WebUserControl, IGenericElement
    {
        /// <summary>
        /// Raw objects last assigned through AvailableList; read only by
        /// CreateGenericAvailableList.
        /// </summary>
        private List<object> _availableList;

        #region Fields

        private readonly StringBuilder _htmlStringBuilder;

        protected Literal litOutput;

        #endregion Fields

        #region Ctor

        /// <summary>
        /// By default option lists read the Id and Name properties, labels go before the value, and
        /// an empty discriminator name means no per-record CSS lookup.
        /// </summary>
        protected GenericItemBase()
        {
            ModuleId = 1;
            Localized = false;
            CellCssClassDiscriminatorPropertyName = string.Empty;
            _htmlStringBuilder = new StringBuilder();
            GenericAvailableList = new List<GenericObject>();
            SelectedKeys = new List<string>();
            LabelOnTheLeft = true;
            PropertyKey = "Id";
            PropertyToDisplay = "Name";
        }

        #endregion Ctor

		#region Properties	
		
        /// <summary>
        /// Write-only: each assignment rebuilds GenericAvailableList at once, so PropertyKey and
        /// PropertyToDisplay must already hold their final values when this is set.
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

        /// <summary>
        /// Proprietà per la discriminazione della CSS da applicare alla cella corrente
        /// </summary>
        public string CellCssClassDiscriminatorPropertyName { get; set; }

        public string CellDisabledCssClass { get; set; }


        /// <summary>
        /// Name of a bool property on each data object; an explicit false there disables both the
        /// cell and its row in CreateCell.
        /// </summary>
        public string DisablingFieldName { get; set; }


        /// <summary>
        /// Casts the parent element, so this throws InvalidCastException when the parent is an
        /// IGenericElement that is not a GenericContainer.
        /// </summary>
        public GenericContainer FatherContainer
        {
            get { return ((GenericContainer) Father()); }
        }

        public string FieldName { get; set; }

        /// <summary>
        /// Stringa di formattazione da applicare al valore del controllo.
        /// </summary>
        public string FormatString { get; set; }


        /// <summary>
        /// The setter is private; the contents are replaced only by assigning AvailableList.
        /// </summary>
        public List<GenericObject> GenericAvailableList { get; private set; }

        public bool HasHtmlLabel { get; set; }
    
        public string HeaderText { get; set; }

        public bool IsHeader { get; set; }


        public bool IsInList
        {
            get { return Grid().IsList; }
        }

        public bool IsBindable { get; set; }

        public string Label { get; set; }

        public bool LabelOnTheLeft { get; set; }

        public bool Localized { get; set; }

        public int ModuleId { get; set; }

        public string NestedTableCssClass { get; set; }


        public string PropertyKey { get; set; }

        public string PropertyToDisplay { get; set; }

        /// <summary>
        /// When true, CreateCell looks up the posted form field named by GetItemName and adds its
        /// value to SelectedKeys. GenericRenderingCell.Selected then ignores its own explicit flag.
        /// </summary>
        public bool ReadFromPost { get; set; }


        /// <summary>
        /// Indica se l'oggetto è selezionabile non consente la selezione di più
        /// righe. Se si desidera consentire la multiselezione utilizzare la
        /// proprietà Selectable dell'icona Checkbox.
        /// </summary>
        public bool Selectable { get; set; }

        /// <summary>
        /// Lista degli elementi selezionati in precedenza utile
        /// in caso di post della form
        /// </summary>
        public List<string> SelectedKeys { get; set; }

        /// <summary>
        /// Indica di quanto la cella occupa in larghezza all'interno della riga
        /// </summary>
        public byte Span { get; set; }

        public bool SpannedOnRecords { get; set; }


        /// <summary>
        /// Holds the formatted value from the most recent CreateCell call and is reset at the start
        /// of each call that has data.
        /// </summary>
        private string DataFormattedValue { get; set; }

        #endregion

		#region Public Instance Methods
		
        /// <summary>
        /// Builds one rendering cell for data object o inside fatherRow. With a null o no property
        /// is read, so the cell takes the null-value path and each child container gets
        /// CreateRow(null). The local fieldValue is reused for the discriminator, the disabling
        /// flag and the displayed value, in that order.
        /// </summary>
        public GenericRenderingCell CreateCell(Object o, GenericRenderingRow fatherRow)
        {
            var newCell = new GenericRenderingCell { SchemaCell = this, Father = fatherRow };
            Object fieldValue = null;

            if (o != null)
            {
                // sono in una lista
                if (Selectable && Grid().Transformer != null)
                {
                    // Any exception from the grid's Transformer or from serialization is
                    // swallowed, leaving SerializedData at its empty default.
                    try
                    {
                        newCell.SerializedData = Serialize(Grid().Transformer(o));
                    }
                    catch
                    {
                    }
                }

                DataFormattedValue = "";
                _htmlStringBuilder.Remove(0, _htmlStringBuilder.Length);

                var dataType = o.GetType();
                //determina una classe css con cui renderizzare la cella corrispondente
                if (CellCssClassDiscriminatorPropertyName != string.Empty)
                {
                    // The discriminator value is cast to string, so a non-string property throws
                    // InvalidCastException.
                    fieldValue = GenericGrid.GetFieldValue(CellCssClassDiscriminatorPropertyName, o, dataType);
                    if (fieldValue != null)
                    {
                        newCell.CellCssClassByDataType = (string) fieldValue;
                    }
                }

                //determina una proprietà che contiene un flag di abilitazione/disablizione visualizzazione del recod
                if (!string.IsNullOrEmpty(DisablingFieldName))
                {
                    fieldValue = GenericGrid.GetFieldValue(DisablingFieldName, o, dataType);
                    // Only a non-null value that is false disables the cell; a null value leaves
                    // the cell and row enabled. A non-bool value throws on the cast.
                    if ((fieldValue != null) && (!(bool) fieldValue))
                    {
                        newCell.Disabled = true;
                        newCell.Father.Disabled = true;
                    }
                }

                //determina il valore corrente della cella corrispondente
                if (!string.IsNullOrEmpty(FieldName))
                {
                    fieldValue = GenericGrid.GetFieldValue(FieldName, o, dataType);
                }
                else
                {
                    // Needed because fieldValue may still hold the discriminator or disabling
                    // value; without the reset, that value would be displayed as the cell content.
                    fieldValue = null;
                }
            }

            // A null value means there is no scalar to show. The item-specific setup runs, then
            // every child GenericContainer adds one row built from the same object, with each
            // child's exceptions swallowed.
            if (fieldValue == null)
            {
                SetItemSpecificProperty(newCell);
                foreach (var ctrl in Controls)
                {
                    try
                    {
                        var container = ctrl as GenericContainer;
                        if (container != null)
                        {
                            var newRow = container.CreateRow(o);
                            newCell.Rows.Add(newRow);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                // Interfaces are later matched by simple name through GetInterface.
                var interfaces = fieldValue.GetType().GetInterfaces();
                // Localized wins over IFormattable. The value's string form is cast to
                // TranslationEntry and looked up for the session culture.
                if (Localized)
                {
                    DataFormattedValue = fieldValue.ToString();
                    DataFormattedValue =
                        DictionaryFacade.WithEntry(SessionHelper.CultureCode, (TranslationEntry) DataFormattedValue);
                }
                else if (GetInterface(interfaces, "IFormattable") != null)
                {
                    // SessionHelper.CultureCode must be a valid culture name, or CultureInfo
                    // throws. For example, the decimal 1234.5 with FormatString "N2" under "it-IT"
                    // gives "1.234,50"; with no FormatString, "G" gives "1234,5".
                    var myCultureInfo = new CultureInfo(SessionHelper.CultureCode);
                    var formatString = !string.IsNullOrEmpty(FormatString) ? FormatString : "G";

                    DataFormattedValue = ((IFormattable) fieldValue).ToString(formatString, myCultureInfo);
                }
                else
                {
                    DataFormattedValue = fieldValue.ToString();
                }

                newCell.ValueToDisplay = DataFormattedValue;

                // Strings do not implement IList, so they take the scalar path; arrays and List<T>
                // values produce nested rows instead.
                if (GetInterface(interfaces, "IList") == null)
                {
                    SetItemSpecificProperty(newCell);
                }
                else
                {
                    // The list path shows no text of its own. Every element yields one row per
                    // child container, so 3 elements and 2 containers give 6 rows, with count
                    // running from 1 to 6. The disabling check below therefore looks only at the
                    // very first row created.
                    newCell.ValueToDisplay = string.Empty;
                    var count = 0;
                    foreach (var subData in (System.Collections.IEnumerable) fieldValue)
                    {
                        foreach (var ctrl in Controls)
                        {
                            try
                            {
                                var container = ctrl as GenericContainer;
                                if (container != null)
                                {
                                    var newRow = container.CreateRow(subData);
                                    newCell.Rows.Add(newRow);
                                    count++;

                                    //dovrebbe essere abbastanza lecito penso. Se
                                    //la prima riga di questa contenitore multiriga
                                    //va disabilitato, allora disbilito anche la cella
                                    //in modo da impedire anche la selezione del record
                                    if (count == 1 && newRow.Disabled)
                                    {
                                        newCell.Disabled = true;
                                        newCell.Father.Disabled = true;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                    }
                }
            }

            if (ReadFromPost)
            {
                var name = GetItemName(newCell);
                // Request.Form.Get returns null when the field was not posted, as happens with an
                // unchecked checkbox, so nothing is added in that case.
                var data = Request.Form.Get(name);
                //l'elemento e' presente in post
                if (data != null)
                {
                    var dataToInsert = GetDataToForward(data, newCell);
                    //l'elemento potrebbe essere gia' stato inserito con l'id
                    if (!SelectedKeys.Contains(dataToInsert))
                    {
                        SelectedKeys.Add(dataToInsert);
                    }
                }
            }
            return newCell;
        }

        /// <summary>
        /// Recurses up the parent chain until some element returns its grid. Every ancestor on the
        /// way must implement IGenericElement, or the cast throws.
        /// </summary>
        public GenericGrid Grid()
        {
            return ((IGenericElement) Parent).Grid();
        }

        public IGenericElement Father()
        {
            return (IGenericElement) Parent;
        }

        /// <summary>
        /// Builds the name from the parent's name. For example, parent "grid_Orders" with FieldName
        /// "Total" gives "grid_Orders_Total", a null FieldName reuses the parent's name, and an
        /// unbound grid uses just the ID.
        /// </summary>
        public string StructuredControlName()
        {
            if (!Grid().IsDataBound)
            {
                return ID;
            }

            var parentControlName = Father().StructuredControlName();
            return FieldName == null ? parentControlName : parentControlName + "_" + FieldName;
        }
        
        #endregion

		#region Private Methods

        /// <summary>
        /// The base versions return empty strings. A subclass that does not override them reads the
        /// post under an empty name and stores "" in SelectedKeys.
        /// </summary>
        protected virtual string GetDataToForward(string dataFromPost, GenericRenderingCell cell)
        {
            return "";
        }

        protected virtual string GetItemId(GenericRenderingCell cell)
        {
            return "";
        }

        protected virtual string GetItemName(GenericRenderingCell cell)
        {
            return "";
        }

        #endregion


        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Hook called from CreateCell for scalar and null values. The base does nothing, so the
        /// cell keeps the Text type with an empty Name and DomId.
        /// </summary>
        protected virtual void SetItemSpecificProperty(GenericRenderingCell cell)
        {
        }

        /// <summary>
        /// Es.
        /// Combo per profilo: ListaProfili ed i campi PropertyToDisplay:"Nome" e PropertyKey:"Id"
        /// Radio button di abilitazione: [true,false] con campo PropertyKey:"Value" e PropertyToDisplay:""(non viene specificato)
        /// </summary>
        private void CreateGenericAvailableList()
        {
            // Maps each object by reflection to a GenericObject. A null key becomes an empty
            // string, and the display name falls back to the key when PropertyToDisplay is empty,
            // names no property, or yields null. For example, {Id=5, Name="Admin"} gives (5,
            // "Admin"), and with PropertyToDisplay "" it gives (5, "5"). A PropertyKey that names
            // no property makes GetProperty return null and throws.
            GenericAvailableList.Clear();
            if (_availableList.Count > 0)
            {
                foreach (var available in _availableList)
                {
                    var dataType = available.GetType();
                    var key = dataType.GetProperty(PropertyKey).GetValue(available, null) ?? string.Empty;
                    var displayProperty = string.IsNullOrEmpty(PropertyToDisplay) ? null : dataType.GetProperty(PropertyToDisplay);
                    var name = (displayProperty != null ? displayProperty.GetValue(available, null) : null) ?? key;
                    GenericAvailableList.Add(new GenericObject(key, name.ToString()));
                }
            }
        }

        #region Static Methods

        private static Type GetInterface(IEnumerable<Type> interfaces, string interfaceName)
        {
            // Compares only the simple type name, so an interface with that name from any
            // namespace matches.
            return interfaces.FirstOrDefault(type => type.Name == interfaceName);
        }

        private static string Serialize(object o)
        {
            var jsonToWrite = new System.Web.Script.Serialization.JavaScriptSerializer();
            return jsonToWrite.Serialize(o);
        }

        #endregion

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
        }
    }
}
