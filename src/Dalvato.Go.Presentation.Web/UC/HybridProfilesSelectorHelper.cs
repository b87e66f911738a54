/*
 * Wraps an existing DropDownList and keeps a dictionary keyed by the list items' values, so the
 * selected item can be mapped back to a profile object. The constructor fills both at once, and
 * Update rebuilds them from the supervisor's current profiles. Real-time mode starts the list with
 * a select placeholder that maps to null. Historical mode starts it with a new, unsaved relative
 * profile.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web.UI.WebControls;
using Dalvato.Go.Business.Profiles;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Supervisor;

namespace Dalvato.Go.Presentation.Web.UC
{
    // user control for selecting profiles, it can be used for both hystorical and real time
    // contains an ddl of ddlProfiles to selecet the profile and its methods
    public class HybridProfilesSelectorHelper
    {
        private readonly CultureInfo _culture;
        private readonly DropDownList _dropDownList;
        /// <summary>
        /// Replaced on each populate; its keys match the Value of every item in the list.
        /// </summary>
        private Dictionary<string, IResourceProfile> _profiles;
        private readonly bool _realTime;

        public HybridProfilesSelectorHelper(DropDownList dropDownList, CultureInfo culture, bool realTime)
        {
            _dropDownList = dropDownList;
            _culture = culture;
            _realTime = realTime;
            PopulateDdlProfiles();
        }

        public void Update()
        {
            PopulateDdlProfiles();
        }

        // returns the selected profile
        public IResourceProfile Profile
        {
            get
            {
                // Returns null when nothing is selected, when the value is empty or unknown, and
                // for the real-time placeholder, whose key maps to null.
                if (_dropDownList.SelectedItem == null) return null;
                var value = _dropDownList.SelectedItem.Value;
                if (string.IsNullOrEmpty(value)) return null;
                return _profiles.ContainsKey(value) ? _profiles[value] : null;
            }
        }

        // populates the ddl of profiles
        // add profiles to the ddl
        // manages the 3 cases for real time and historical selector ddl
        private void PopulateDdlProfiles()
        {
            _profiles = new Dictionary<string, IResourceProfile>();
            // Items and dictionary are reset together so that every key keeps its matching item.
            _dropDownList.Items.Clear();
            if (_realTime)
            {
                _profiles.Add("select", null);
                _dropDownList.Items.Add(new ListItem("--- " + Go.Constants.DictionaryConstants.SELECT_A_PROFILE[_culture] + " ---", "select"));
            }
            else
            {
                // The new profile has no coordinates and covers the last day. Its name is the next
                // free one built from the translated new-profile text.
                var customProfile = HistoricalDataProfile.CreateRelative(new ResourceCoordinates[0], Go.Constants.Enums.HistoricalIntervalType.LastDay);
                customProfile.Name = TheSupervisor.Instance.ResourceProfiles.NextAvailableName(Go.Constants.DictionaryConstants.NEW_PROFILE[_culture]);
                _profiles.Add("new", customProfile);
                _dropDownList.Items.Add(new ListItem("--- " + Go.Constants.DictionaryConstants.NEW_PROFILE[_culture] + " ---", "new"));
            }


            // Real-time mode keeps only historical profiles that are HACCP or not absolute;
            // historical mode keeps them all.
            var customProfiles = (_realTime ? TheSupervisor.Instance.HistoricalProfiles.Where(p => p.IsHaccp || !p.IsAbsolute) : TheSupervisor.Instance.HistoricalProfiles).ToList();
            // Names are fixed before the merge, so the sort below orders by the fixed names.
            customProfiles.ForEach(x => x.FixAutomaticProfileName());

            // Union drops duplicates by default equality, and the merged set is then sorted by
            // Name.
            foreach (var prof in (from x in customProfiles.Cast<IResourceProfile>().Union(TheSupervisor.Instance.FilteringProfiles.Cast<IResourceProfile>())
                                  orderby x.Name
                                  select x))
            {
                // The invariant-culture surrogate id is used as the item value. Dictionary.Add
                // throws if two profiles share one.
                string key = prof.SurrogateId.ToString(CultureInfo.InvariantCulture);
                _profiles.Add(key, prof);
                string text = prof.Name;
                _dropDownList.Items.Add(new ListItem(text, key));
            }
        }

    }
}
