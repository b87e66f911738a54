/*
 * Builds the network sub-tabs from an array of tab controls and a dictionary mapping translated
 * labels to page URLs, picking the set by offline network mode. Offline mode uses only sbtTab0,
 * pointing at the offline configuration page. Otherwise sbtTab0 to sbtTab3 get physical network,
 * discover, energy resources and algorithms. Load fills both collections first, and the setters
 * then pair the i-th tab with the i-th dictionary entry.
 */
#region

using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Constants;

#endregion

namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class SubtabMenuNetworks : WebUserControl
    {
        #region Properties

        public bool IsLocked { get; set; }

        #endregion //Properties

        /// <summary>
        /// Keys are labels already translated for the session culture, so two labels with the same
        /// text would make the initializer throw on a duplicate key.
        /// </summary>
        private Dictionary<string, string> _labelTextAndLinkUrlDictionary;

        private SubtabItem[] _subTabItemArray;


        // ReSharper disable InconsistentNaming
        protected void Page_Load(object sender, System.EventArgs e)
            // ReSharper restore InconsistentNaming
        {
            if (SessionHelper.IsInOfflineNetworkMode)
            {
                // In offline mode sbtTab1 to sbtTab3 are not touched by this code.
                _subTabItemArray = new[] { sbtTab0 };

                _labelTextAndLinkUrlDictionary = new Dictionary<string, string>
                {
                    {
                        DictionaryConstants.OFFLINE_SITE_AKA_OFFLINE_CONFIGURATION[CultureCode],
                        "/Settings/Networks_Offline.aspx"
                    }
                };
            }
            else
            {
                _subTabItemArray = new[] { sbtTab0, sbtTab1, sbtTab2, sbtTab3 };

                _labelTextAndLinkUrlDictionary = new Dictionary<string, string>
                {
                    {DictionaryConstants.PHYSICAL_NETWORK[CultureCode], "/Settings/Networks_Physical.aspx"},
                    {DictionaryConstants.Discover[CultureCode], "/Settings/Networks_Discover_01.aspx"},
                    {DictionaryConstants.ENERGY_RESOURCES[CultureCode], "/Settings/Networks_Energy.aspx"},
                    {DictionaryConstants.ALGORITHMS[CultureCode], "/Settings/Networks_Algorithms.aspx"},
                };
            }

            SetLabels();
            SetLinkUrl();
            SetText();
            SetBusinessFunctions();
        }


        private void SetBusinessFunctions()
        {
            // Function id 3 is given only to the tabs in the current array.
            foreach (var item in _subTabItemArray)
                item.BusinessFunctionId = 3;
        }

        #region Interface Implementation

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            // Relies on the dictionary enumerating in insertion order and on its count matching
            // the array length; a shorter dictionary makes ElementAt throw.
            for (var i = 0; i < _subTabItemArray.Length; i++)
                _subTabItemArray[i].LblTag = _labelTextAndLinkUrlDictionary.ElementAt(i).Key;
        }

        #endregion

        #region Define link

        private void SetLinkUrl()
        {
            for (var i = 0; i < _subTabItemArray.Length; i++)
                _subTabItemArray[i].LinkUrl = _labelTextAndLinkUrlDictionary.ElementAt(i).Value;
        }

        private void SetText()
        {
            sbtLock.TextUnsanitized = IsLocked
                ? "<input id=\"sbtLock\" type=\"hidden\" value=\"true\" title=\"TO TRANSLATE\" />"
                : "<input id=\"sbtLock\" type=\"hidden\" value=\"false\" />";
        }

        #endregion
    }
}
