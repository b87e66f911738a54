using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Presentation.Web.UC
{
    /// <summary>
    /// This class represents a SettingsControl containing a drop down list
    /// </summary>
    /// <remarks>
    /// This class is a suitable base class for all user settings controls that
    /// are driven by an enum.
    /// </remarks>
    public class SettingsDropDownList : WebUserControl
    {
        protected System.Web.UI.WebControls.Image iconRestart;
        protected System.Web.UI.WebControls.Literal litTitle;
        protected System.Web.UI.WebControls.DropDownList ddlId;

        /// <summary>
        /// The setting that this control takes care of
        /// </summary>
        public AbstractGenericSetting Setting { get; set; }

        /// <summary>
        /// The title of the setting. To be displayed to the user
        /// </summary>
        public string Title
        {
            get { return this.litTitle.Text; }
            set { this.litTitle.Text = value; }
        }

        /// <summary>
        /// A method to initilize the dropdown box. Insert all values of the enum in the dropdown
        /// </summary>
        /// <typeparam name="T">The enum from which to get the values</typeparam>
        /// <param name="translator">
        /// A lambda expression to call to get the users culture translated string for
        /// the enum.
        /// </param>
        internal void InitializeDropDownList<T>( System.Func<System.Globalization.CultureInfo, T, string> translator )
        {
            // Non-enum types leave the list empty, because the Clear call runs before the check.
            System.Type T1 = typeof( T );
            this.ddlId.Items.Clear();
            
            if (!T1.IsEnum) return;

            // Each item shows the translation for the session culture, and its value is the enum
            // member name that StoreValue later parses back with Enum.Parse.
            foreach( var item in EnumHelper.GetValues<T>().Select( theEnum => new ListItem( translator( this.SessionHelper.CultureInfo, theEnum ), theEnum.ToString() ) ) )
            {
                this.ddlId.Items.Add( item );
            }
        }

        /// <summary>
        /// Initializes the dropdown list.
        /// </summary>
        /// <param name="setting">The setting.</param>
        /// <param name="translator">The translator.</param>
        internal void InitializeDropDownList(AbstractGenericSetting setting, IEnumTranslator translator)
        {
            // Only the allowed values of the setting are listed, and each item's value is the
            // string form of the pair's second element.
            var translationPairList = setting.GetTranslationsForAllowedValues(translator, SessionHelper.CultureInfo);
            this.ddlId.Items.Clear();
            foreach (var item in translationPairList.Select(pair => new ListItem(pair.FirstItem, pair.SecondItem.ToString())))
            {
                this.ddlId.Items.Add(item);
            }
        }

        /// <summary>
        /// Loads the value from the current user settings to this control
        /// </summary>
        internal void LoadValue()
        {
            // The stored value's string form must match an item value. ASP.NET throws if no item
            // has that value.
            ddlId.SelectedValue = Setting.ValueAsObject.ToString();
        }

        /// <summary>
        /// Stores the value from this control to the selected user settings
        /// </summary>
        internal IEnumerable<string> StoreValue<T>()
        {
            var validationMessages = new List<string>();
            var value = ddlId.SelectedValue;
            var typeName = typeof( T ).Name;
            // A Boolean is recognised by its type name and stored through ValueAsObject. Every
            // other T must be an enum whose member name equals the selected value.
            if( typeName == "Boolean" )
            {
                Setting.ValueAsObject = Convert.ToBoolean( value );
            }
            else
            {
                // Enum.Parse throws on an empty or unknown value. The cast to GenericSetting<T>
                // yields null when the setting has another type argument, which then fails on
                // assignment.
                var objT = (T)Enum.Parse( typeof( T ), value );
                (Setting as GenericSetting<T>).Value = objT;
            }
            // The list is always empty, since this path performs no validation.
            return validationMessages;
        }

        protected void Page_Load( object sender, EventArgs e )
        {
            this.InitalizeData();
            this.SetImages();
            this.SetLabels();
        }

        protected override void SetImages()
        {
            this.iconRestart.ImageUrl = "/media/img/Others/Settings/" + "NeedRestart.png";
        }

        protected override void SetLabels()
        {

        }
        private void InitalizeData()
        {
            if( this.Setting == null ) return;

            this.iconRestart.Visible = this.Setting.NeedsReboot;

            this.litTitle.TextUnsanitized = SanitizationHelper.Sanitize( this.Translate( this.Setting.TranslationEntry ) );
        }
    }
}
