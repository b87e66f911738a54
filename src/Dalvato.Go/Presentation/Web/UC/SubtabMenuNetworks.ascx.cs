/*
 * Sub-tab menu for the network settings pages whose tab set depends on the session's offline
 * network mode. Page_Load builds an array of tabs and a matching label-to-URL dictionary: one
 * offline configuration tab when offline, or three tabs when online. SetLabels and SetLinkURL then
 * walk both collections by position, and SetBusinessFunctions gives every listed tab id 3. Tabs
 * left out of the array keep their unset defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class SubtabMenuNetworks : WebUserControl
    {
        /// <summary>
        /// Holds the tabs to fill, paired by index with the entries of
        /// _labelTextAndLinkUrlDictionary. Both are rebuilt on every Page_Load.
        /// </summary>
        private SubtabItem[] _subtabItemArray;

        /// <summary>
        /// Maps label text to URL. Because the label is the key, two labels with the same text
        /// would make the initializer throw.
        /// </summary>
        private Dictionary<string, string> _labelTextAndLinkUrlDictionary;

        protected Panel WkaSubtabsArea;
        protected SubtabItem sbtTab0;
        protected SubtabItem sbtTab1;
        protected SubtabItem sbtTab2;
        protected Literal sbtLock;

        public bool IsLocked { get; set; }

        protected void Page_Load(object sender, EventArgs e)
        {
            // In offline mode only sbtTab0 is filled, so sbtTab1 and sbtTab2 get no label, link or
            // id from this menu.
            if (SessionHelper.IsInOfflineNetworkMode)
            {
                _subtabItemArray = new[] { sbtTab0 };
                var offlineConfigurationLabelText = this.Translate(DictionaryConstants.OFFLINE_SITE_AKA_OFFLINE_CONFIGURATION);
                _labelTextAndLinkUrlDictionary = new Dictionary<string, string>() {
                    { 
                        offlineConfigurationLabelText,
                        "/Settings/Networks_Offline.aspx"
                    }
                };
            }
            else
            {
                _subtabItemArray = new[] { sbtTab0, sbtTab1, sbtTab2 };
                // These labels are read from the constants indexed by CultureCode instead of
                // through Translate.
                _labelTextAndLinkUrlDictionary = new Dictionary<string, string>() {
                    { 
                        DictionaryConstants.PHYSICAL_NETWORK[CultureCode],
                        "/Settings/Networks_Discover_01Interfaces.aspx"
                    }
                    ,{
                        DictionaryConstants.ENERGY_RESOURCES[CultureCode], 
                        "/Settings/Networks_Energy.aspx" 
                    }
                    ,{
                        DictionaryConstants.ALGORITHMS[CultureCode], 
                        "/Settings/Networks_Algorithms.aspx" 
                    }
                };
            }
            // These calls can run in any order, but all of them need the array and the dictionary
            // built above.
            SetLabels();
            SetLinkURL();
            SetText();
            SetBusinessFunctions();
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            for (int index = 0; index < this._subtabItemArray.Length; index++)
            {
                // ElementAt walks the dictionary in enumeration order, which must match the order
                // the entries were added so that each label lines up with its tab. The label is
                // sanitized because SubtabItem places it into HTML as is.
                this._subtabItemArray[index].LblTag = this._labelTextAndLinkUrlDictionary.ElementAt(index).Key.Sanitize();
            }
        }

        private void SetBusinessFunctions()
        {
            for (int index = 0; index < this._subtabItemArray.Length; index++)
            {
                // Every tab in the array gets id 3.
                this._subtabItemArray[index].BusinessFunctionId = 3;
            }
        }

        private void SetLinkURL()
        {
            for (int index = 0; index < this._subtabItemArray.Length; index++)
            {
                // The URL is taken from the same dictionary position as the label, so each tab's
                // link and label stay paired.
                this._subtabItemArray[index].LinkUrl = this._labelTextAndLinkUrlDictionary.ElementAt(index).Value;
            }
        }

        private void SetText()
        {
            // The hidden input with the fixed id sbtLock carries IsLocked to the client.
            sbtLock.Text = this.IsLocked == true ? "<input id=\"sbtLock\" type=\"hidden\" value=\"true\" title=\"TO TRANSLATE\" />" : "<input id=\"sbtLock\" type=\"hidden\" value=\"false\" />";
        }
    }
}
