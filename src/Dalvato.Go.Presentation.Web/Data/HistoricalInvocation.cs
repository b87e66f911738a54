/*
 * Handles the historical-data page's web requests: Process reads the "exec" value, runs one
 * handler and writes its string result back as a JSON response. Every handler works on the
 * session's historical request and its base profile through HistoricalRequest and
 * HistoricalProfile, so a change made by one call, such as new resources or a new interval, is
 * what later calls in the same session see. Resource choices arrive as "chkres_"-prefixed checkbox
 * ids and are matched against the Aggregated projection. Stored profiles are listed, loaded, saved
 * and deleted through TheSupervisor's shared profile collections.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.Business.Profiles;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Business.Filters;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Supervisor.Collections;

namespace Dalvato.Go.Presentation.Web.Data
{
    /// <summary>
    /// Each request builds its answer from session state, and handlers that change the profile or
    /// request store the change back into the session before returning.
    /// </summary>
    public class HistoricalInvocation : WebRemoteInvocation
    {
        public override string Key { get { return "HistoricalInvocation"; } }

        /// <summary>
        /// One entry of the profile drop-down, serialized as {"display","id"}; the id is either
        /// "new" or a profile's SurrogateId in invariant culture.
        /// </summary>
        [System.Runtime.Serialization.DataContractAttribute]
        public class JsonListItem
        {
            [System.Runtime.Serialization.DataMemberAttribute(Name = "display")]
            public string Display { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute(Name = "id")]
            public string Id { get; set; }

            public JsonListItem(string display, string id)
            {
                Display = display;
                Id = id;
            }
        }

        /// <summary>
        /// Result of "getselectableresources": the rendered selection grid HTML together with the
        /// current profile's HACCP flags.
        /// </summary>
        [System.Runtime.Serialization.DataContractAttribute]
        public class JsonResxTable
        {
            [System.Runtime.Serialization.DataMemberAttribute(Name = "html")]
            public string Html { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute(Name = "isHaccp")]
            public bool IsHacpp { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute(Name = "canBeHaccp")]
            public bool CanBeHaccp { get; set; }
        }

        /// <summary>
        /// Interval state sent back after an interval change; From and To are passed through
        /// JsDateTimePickerHelper.ConversionForth and Span is localized compact text.
        /// </summary>
        [System.Runtime.Serialization.DataContractAttribute]
        public class JsonTimeIntervalItem
        {
            [System.Runtime.Serialization.DataMemberAttribute(Name = "intervalTypesId")]
            public string IntervalTypesId { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute(Name = "from")]
            public string From { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute(Name = "to")]
            public string To { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute(Name = "span")]
            public string Span { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute(Name = "isAbsolute")]
            public bool IsAbsolute { get; set; }
        }

        /// <summary>
        /// Same JSON shape as JsonTimeIntervalItem, returned when a stored profile is loaded.
        /// </summary>
        [System.Runtime.Serialization.DataContractAttribute]
        public class JsonProfileItem : JsonTimeIntervalItem
        {
        }

        /// <summary>
        /// Root of the interface, device, resource tree describing the current selection.
        /// </summary>
        [System.Runtime.Serialization.DataContractAttribute]
        public class JsonResourcesInfo
        {
            public JsonResourcesInfo()
            {
                // Lists are created up front so the building loops can Add without null checks.
                Interfaces = new List<JsonResourcesInfoInterface>();
            }

            [System.Runtime.Serialization.DataMemberAttribute(Name = "configurationCount")]
            public int ConfigurationCount { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute(Name = "resourcesCount")]
            public int ResourcesCount { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute(Name = "showResourcesThresholdWarning")]
            public bool ShowResourcesThresholdWarning { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute(Name = "interfaces")]
            public List<JsonResourcesInfoInterface> Interfaces { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute(Name = "canBeHaccp")]
            public bool CanBeHaccp { get; set; }
        }

        [System.Runtime.Serialization.DataContractAttribute]
        public class JsonResourcesInfoInterface
        {
            public JsonResourcesInfoInterface()
            {
                Devices = new List<JsonResourcesInfoDevice>();
            }

            [System.Runtime.Serialization.DataMemberAttribute(Name = "name")]
            public string Name { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute(Name = "devices")]
            public List<JsonResourcesInfoDevice> Devices { get; set; }
        }

        [System.Runtime.Serialization.DataContractAttribute]
        public class JsonResourcesInfoDevice
        {
            public JsonResourcesInfoDevice()
            {
                Resources = new List<JsonResourcesInfoResource>();
            }

            [System.Runtime.Serialization.DataMemberAttribute(Name = "name")]
            public string Name { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute(Name = "resources")]
            public List<JsonResourcesInfoResource> Resources { get; set; }
        }

        [System.Runtime.Serialization.DataContractAttribute]
        public class JsonResourcesInfoResource
        {
            [System.Runtime.Serialization.DataMemberAttribute(Name = "name")]
            public string Name { get; set; }
        }

        /// <summary>
        /// Builds the summary of selected resources: one interface entry per interface in a
        /// projection restricted to the profile's coordinates, each holding only devices and
        /// resources that survive in that projection.
        /// </summary>
        private string BuildCurrentResxListJson()
        {
            var resources = new JsonResourcesInfo
            {
                ConfigurationCount = TheSupervisor.Instance.GetSites(HistoricalProfile.Interval).Count,
                CanBeHaccp = HistoricalProfile.CanBeHaccp,
                ResourcesCount = HistoricalProfile.Visible.Count,
            };

            // Strictly greater than 15: 16 visible resources set the warning, 15 do not.
            resources.ShowResourcesThresholdWarning = resources.ResourcesCount > 15;

            // Snapshot of the profile's selected coordinates, used as the filter predicate below.
            var selectedResources = HistoricalProfile.ToList();

            // Projection of the aggregated hierarchy whose resource condition keeps only
            // coordinates in selectedResources, with RemoveEmptyItems set.
            var selectedAggregated = new SiteProjection(HistoricalRequest.AggregatedHierarchy, null, null, r => selectedResources.Contains(r.Coordinates))
            {
                RemoveEmptyItems = true,
            };

            // Interface names, device long names and resource names are all passed through
            // SanitizationHelper before being put in the JSON.
            foreach (var interfaceItem in selectedAggregated.Interfaces)
            {
                var javInterface = new JsonResourcesInfoInterface
                {
                    Name = SanitizationHelper.Sanitize(interfaceItem.Name),
                };
                resources.Interfaces.Add(javInterface);

                // Devices are checked against the projection's own Devices, so only those the
                // projection kept appear under the interface.
                foreach (var deviceItem in interfaceItem.Devices.Where(d => selectedAggregated.Devices.Contains(d)))
                {
                    var javDevice = new JsonResourcesInfoDevice
                    {
                        Name = SanitizationHelper.Sanitize(deviceItem.LongName),
                    };
                    javInterface.Devices.Add(javDevice);

                    // The same membership check for resources keeps unselected resources of a kept
                    // device out of the list.
                    foreach (var resource in deviceItem.Resources.Where(r => selectedAggregated.Resources.Contains(r)))
                    {
                        var javResource = new JsonResourcesInfoResource
                        {
                            Name = SanitizationHelper.Sanitize(ResourceFormatter.Name(CultureInfo, resource, NamingPriority.ShortAliasThenShortName)),
                        };
                        javDevice.Resources.Add(javResource);
                    }
                }
            }

            return Go.Common.Helpers.JsonHelper.Serialize(resources);
        }

        /// <summary>
        /// Produces the profile drop-down: a placeholder entry with id "new" first, then historical
        /// and filtering profiles merged and sorted by name.
        /// </summary>
        private string BuildProfilesListJson()
        {
			var profiles = new List<JsonListItem>
			{
				new JsonListItem(GetNewProfileDisplayName(), "new"),
			};

			var customHistoricalDataProfiles = TheSupervisor.Instance.HistoricalProfiles.ToList();

			// Names are fixed before sorting, so OrderBy below sees the corrected automatic names.
			customHistoricalDataProfiles.ForEach(x => x.FixAutomaticProfileName());

			// Union drops repeated references between the two collections; only this merged part
			// is sorted, so the placeholder added earlier stays at the top.
			profiles.AddRange(customHistoricalDataProfiles.Cast<IResourceProfile>()
                .Union(TheSupervisor.Instance.FilteringProfiles.Cast<IResourceProfile>())
                .OrderBy(x => x.Name)
                .Select(profile => new
                                       {
                                           profile,
                                           profileId = profile.SurrogateId.ToString(CultureInfo.InvariantCulture)
                                       })
				.Select(a => new { a, profileName = a.profile.Name })
                .Select(a => new JsonListItem(a.profileName, a.a.profileId)));

            return Go.Common.Helpers.JsonHelper.Serialize(profiles);
        }

		/// <summary>
		/// Same text is compared in SaveProfile to recognise that the user left the placeholder as
		/// the name.
		/// </summary>
		private string GetNewProfileDisplayName()
		{
			return "--- " + DictionaryConstants.NEW_PROFILE[CultureInfo] + " ---";
		}

        /// <summary>
        /// Renders the selectable resource grid for the Aggregated projection, with the current
        /// profile's selection ticked, checkboxes shown and rows collapsed at start.
        /// </summary>
        private string BuildResxTableJson()
        {
            var jsonResxTable = new JsonResxTable();

            var html = new StringBuilder();

            var settings = new LiteGridSettings
            {
                Columns = GenericSettings.LiteGridNumberOfColumns,
                Projection = Aggregated,
                SelectedResources = HistoricalProfile,
                ShowInterfaceId = true,
                ShowRealTimeValues = false,
                ShowSelectionCheckboxes = true,
                StartCollapsed = true,
            };

            // HTML is appended to the builder, then copied into the JSON object below.
            LiteGrid.RenderLiteTable(html, settings, CultureInfo, true);

            jsonResxTable.Html = html.ToString();
            jsonResxTable.IsHacpp = HistoricalProfile.IsHaccp;
            jsonResxTable.CanBeHaccp = HistoricalProfile.CanBeHaccp;

            return Go.Common.Helpers.JsonHelper.Serialize(jsonResxTable);
        }

        /// <summary>
        /// Answers from the posted checkbox ids alone, without changing the session profile.
        /// </summary>
        private string CanCurrentResourcesBeHaccp(string resourceCoordinatesSerialized)
        {
            var resourcesCoordinates = ExtractResources(resourceCoordinatesSerialized);

            var canBeHaccp = HistoricalDataProfile.ComputeCanBeHaccp(resourcesCoordinates);

            // The client receives "YES" or an empty body, never "NO".
            return canBeHaccp ? "YES" : string.Empty;
        }

        /// <summary>
        /// Returns "OK" only when the id names an existing profile and Remove reports success;
        /// otherwise an empty string.
        /// </summary>
        private string DeleteProfile(string profileIdString)
        {
            // Convert.ToInt32 throws on non-numeric text such as "new"; a null string converts to
            // 0.
            var profileId = Convert.ToInt32(profileIdString);
            var profile = TheSupervisor.Instance.ResourceProfiles.GetProfile(profileId);
            var removed = profile != null && TheSupervisor.Instance.ResourceProfiles.Remove(profile);
            return removed ? "OK" : string.Empty;
        }

        /// <summary>
        /// Expects a 12-digit string laid out as year (4), month (2), day (2), hour (2), minute
        /// (2); seconds are always 0. Null or empty gives null, and a shorter string makes
        /// Substring throw.
        /// </summary>
        private DateTime? ExtractDateTime(string dateString)
        {
            return !string.IsNullOrEmpty(dateString)
                       ? new DateTime(Convert.ToInt32(dateString.Substring(0, 4)), Convert.ToInt32(dateString.Substring(4, 2)), Convert.ToInt32(dateString.Substring(6, 2)), Convert.ToInt32(dateString.Substring(8, 2)), Convert.ToInt32(dateString.Substring(10, 2)), 0)
                       : (DateTime?)null;
        }

        /// <summary>
        /// Maps the posted ";"-separated checkbox ids back to coordinates; input must not be null.
        /// </summary>
        private IEnumerable<ResourceCoordinates> ExtractResources(string resourceCoordinatesSerialized)
        {
            // RemoveEmptyEntries tolerates a trailing separator, so "chkres_A;chkres_B;" yields
            // two ids.
            var resourceCoordinates = resourceCoordinatesSerialized.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            // Only coordinates present in the current Aggregated projection can be returned; ids
            // that match none of them are silently ignored.
            return Aggregated.ResourceCoordinates.Where(rc => resourceCoordinates.Contains(string.Format("chkres_{0}", rc))).ToList();
        }

        /// <summary>
        /// Replaces the session's base profile with the draft built from the stored profile and
        /// reports its interval; unknown ids return an empty string and leave the session
        /// unchanged.
        /// </summary>
        private string LoadProfile(string profileIdString)
        {
            var profileId = Convert.ToInt32(profileIdString);
            var profile = TheSupervisor.Instance.ResourceProfiles.GetProfile(profileId);
            if (profile == null)
            {
                return string.Empty;
            }

            var json = new JsonProfileItem();

            HistoricalProfile = TheSupervisor.Instance.ResourceProfiles.GetHistoricalDraftFrom(profile);
        	// Called after the swap so the loaded profile's original span is recorded before its
        	// interval is reported.
        	HistoricalProfile.UpdateOriginalAbsoluteTimeSpan();

            json.IntervalTypesId = HistoricalProfile.HistoricalIntervalType.ToString();
            json.From = JsDateTimePickerHelper.ConversionForth(HistoricalProfile.Interval.Since);
            json.To = JsDateTimePickerHelper.ConversionForth(HistoricalProfile.Interval.Until);
            // Unlike the interval handlers, which report OriginalTimeSpan, this reports the
            // interval's own Span.
            json.Span = Translation.TimeSpan(CultureInfo, HistoricalProfile.Interval.Span, TimeSpanFormat.Compact);
            json.IsAbsolute = HistoricalProfile.IsAbsolute;

            return Go.Common.Helpers.JsonHelper.Serialize(json);
        }

        /// <summary>
        /// An unknown or missing "exec" leaves response empty, so an empty body is still sent with
        /// the JSON content type.
        /// </summary>
        protected override void Process()
        {
            DebugHelper.WriteLine("HistoricalInvocation.rix invoked");

            var exec = Request["exec"] as string;
            var response = string.Empty;

            switch (exec)
            {
                case "getselectableresources":
                    response = BuildResxTableJson();
                    break;

                case "getcurrentresources":
                    response = BuildCurrentResxListJson();
                    break;

                case "iscurrentresourceshaccp":
                    // Both resource handlers read the same "resources" field holding ";"-separated
                    // checkbox ids.
                    response = CanCurrentResourcesBeHaccp(Request.Form["resources"]);
                    break;

                case "getprofiles":
                    response = BuildProfilesListJson();
                    break;

                case "loadprofile":
                    response = LoadProfile(Request.Form["profileId"]);
                    break;

                case "deleteprofile":
                    response = DeleteProfile(Request.Form["profileId"]);
                    break;

                case "saveprofile":
                    var profileName = Request.Form["profileName"];
                    var profileId = Request.Form["profileId"];
                    var profileIsHaccp = Request.Form["profileIsHaccp"];
                    response = SaveProfile(profileName, profileId, profileIsHaccp);
                    break;

                case "setresources":
                    response = SetCurrentProfileResources(Request.Form["resources"], Request.Form["haccp"]);
                    break;

                case "setarchive":
                    response = SetCurrentProfileArchive(Request.Form["label"], Request.Form["sampAprox"], Request.Form["sampMult"]);
                    break;

                case "settimestamp":
                    var type = Request.Form["type"];
                    var fromString = Request.Form["from"];
                    var toString = Request.Form["to"];
                    response = SetCurrentProfileTimeInterval(type, ExtractDateTime(fromString), ExtractDateTime(toString));
                    break;

                case "timeintervalmovenext":
                    response = SetCurrentProfileTimeIntervalJump(true);
                    break;

                case "timeintervalmoveprev":
                    response = SetCurrentProfileTimeIntervalJump(false);
                    break;
            }

            // Clears anything already buffered so the body holds only the handler's result.
            Context.Response.Clear();
            Context.Response.ContentType = "application/json; charset=utf-8";
            Context.Response.Write(response);
        }

        /// <summary>
        /// Saves a deep clone of the session profile under a cleaned name and makes that clone the
        /// session profile, returning its SurrogateId.
        /// </summary>
        private string SaveProfile(string candidateName, string profileId, string isHaccp)
        {
            // The drop-down's "new" id marks creation; any other id only skips SetAsNew, the clone
            // is introduced either way.
            var updateActiveProfile = profileId == "new";
            // Trim requires a non-null name.
            candidateName = candidateName.Trim();

            // For a new profile, an empty name or the untouched placeholder text is replaced by
            // the next free name built from the localized new-profile word.
            if (updateActiveProfile && (candidateName == "" || candidateName == GetNewProfileDisplayName()))
            {
                candidateName = TheSupervisor.Instance.ResourceProfiles.NextAvailableName(DictionaryConstants.NEW_PROFILE[CultureInfo]);
            }

            // Working on a clone means the stored profile and the previous session profile are not
            // the same object.
            var profile = HistoricalProfile.DeepClone();
            profile.Name =
                TheSupervisor.Instance.ResourceProfiles.SafeName(
                    candidateName,
                    DictionaryConstants.PROFILE[CultureCode]);
            // Convert.ToBoolean accepts "true"/"false" in any case; a null string gives false.
            profile.IsHaccp = Convert.ToBoolean(isHaccp);
            profile.HandleAutomaticPropertiesOnUserChanges();
            profile.IsReadOnly = false;

            if (updateActiveProfile)
                TheSupervisor.Instance.ResourceProfiles.SetAsNew(profile);
            TheSupervisor.Instance.ResourceProfiles.Introduce(profile);
            HistoricalProfile = profile;

            return HistoricalProfile.SurrogateId.ToString();
        }

        /// <summary>
        /// Sets the request's label and, depending on it, the sample count or the energy
        /// multiplier; always returns "OK".
        /// </summary>
        private string SetCurrentProfileArchive(string label, string undersampling, string multiplier)
        {
            var resourceLabel = ResourceLabel.None;
            int? sampAprox = null;

            // "NoneUndersampling" keeps ResourceLabel.None and takes the sample count from the
            // posted value; any other label is mapped through FromWebQuery.
            if (label == "NoneUndersampling")
                sampAprox = Convert.ToInt32(undersampling);
            else
                resourceLabel = HistoricalDataSessionHelper.FromWebQuery(label);

            HistoricalRequest.SetLabelAndRefinement(resourceLabel);

            // Samples is assigned whenever the label ends up None, so a label mapped to None from
            // another string clears it to null.
            if ((string)resourceLabel == ResourceLabel.None)
                HistoricalRequest.Options.Samples = sampAprox;

            if ((string)resourceLabel == ResourceLabel.Energy)
            {
                var energyMultpilier = !string.IsNullOrEmpty(multiplier) ? Convert.ToDouble(multiplier) : 1;
                HistoricalRequest.Options.EnergyDifferentialMultiplier = energyMultpilier;
                HistoricalRequest.Options.MultiplyRefinementSpan(!string.IsNullOrEmpty(multiplier) ? energyMultpilier : 1);
            }

            return "OK";
        }

        /// <summary>
        /// Replaces the request's coordinates with the posted selection and sets HACCP only when
        /// the flag is exactly "1"; returns an empty string.
        /// </summary>
        private string SetCurrentProfileResources(string resourceCoordinatesSerialized, string haccp)
        {
            var resourceCoordinates = ExtractResources(resourceCoordinatesSerialized);
            HistoricalRequest.SetCoordinates(resourceCoordinates);
            HistoricalRequest.BaseProfile.IsHaccp = (haccp == "1");
            return string.Empty;
        }

        /// <summary>
        /// Switches the profile to a relative interval type, or for Absolute sets explicit bounds,
        /// then reports the resulting interval.
        /// </summary>
        private string SetCurrentProfileTimeInterval(string type, DateTime? from, DateTime? to)
        {
            // Enum.Parse is case-sensitive and throws on a name not in HistoricalIntervalType.
            var intervalType = (HistoricalIntervalType)Enum.Parse(typeof(HistoricalIntervalType), type);

            var json = new JsonTimeIntervalItem();
            if (intervalType != HistoricalIntervalType.Absolute)
            {
                HistoricalProfile.IsAbsolute = false;
                HistoricalProfile.HistoricalIntervalType = intervalType;
            }
            else
            {
                // A missing bound keeps the current interval's bound, so only one end can be
                // changed.
                if (!from.HasValue)
                    from = HistoricalProfile.Interval.Since;

                if (!to.HasValue)
                    to = HistoricalProfile.Interval.Until;

                HistoricalProfile.Absolute = new TimeInterval(from, to);
            	// Recorded after the new Absolute interval is set, since Span below reports
            	// OriginalTimeSpan.
            	HistoricalProfile.UpdateOriginalAbsoluteTimeSpan();
            }

            json.IntervalTypesId = HistoricalProfile.HistoricalIntervalType.ToString();
            json.From = JsDateTimePickerHelper.ConversionForth(HistoricalProfile.Interval.Since);
            json.To = JsDateTimePickerHelper.ConversionForth(HistoricalProfile.Interval.Until);
            json.Span = Translation.TimeSpan(CultureInfo, HistoricalProfile.OriginalTimeSpan, TimeSpanFormat.Compact);
            json.IsAbsolute = HistoricalProfile.IsAbsolute;

            return Go.Common.Helpers.JsonHelper.Serialize(json);
        }

        /// <summary>
        /// Widens the interval by one OriginalTimeSpan: forward moves the end later, backward moves
        /// the start earlier.
        /// </summary>
        private string SetCurrentProfileTimeIntervalJump(bool moveNext)
        {
            var json = new JsonTimeIntervalItem();

            // All three values are read before Absolute is reassigned, so the step uses the
            // pre-jump interval.
            var span = HistoricalProfile.OriginalTimeSpan;
            var from = HistoricalProfile.Interval.Since;
            var to = HistoricalProfile.Interval.Until;
            // For a relative profile, the original span is pinned to the current value before
            // switching to absolute bounds.
            if (HistoricalProfile.IsAbsolute == false)
                HistoricalProfile.UpdateOriginalAbsoluteTimeSpan(span);

            // With OriginalTimeSpan of 2 h and an interval from 08:00 to 10:00, moving next gives
            // 08:00 to 12:00 and moving previous gives 06:00 to 10:00.
            if (moveNext)
                to = to.Add(span);
            else
                from = from.Subtract(span);

            HistoricalProfile.Absolute = new TimeInterval(from, to);

            json.IntervalTypesId = HistoricalProfile.HistoricalIntervalType.ToString();
            json.From = JsDateTimePickerHelper.ConversionForth(HistoricalProfile.Interval.Since);
            json.To = JsDateTimePickerHelper.ConversionForth(HistoricalProfile.Interval.Until);
            // Reports the step size, not the width of the new interval.
            json.Span = Translation.TimeSpan(CultureInfo, span, TimeSpanFormat.Compact);
            json.IsAbsolute = HistoricalProfile.IsAbsolute;

            return Go.Common.Helpers.JsonHelper.Serialize(json);
        }

        /// <summary>
        /// Built anew on every access, each time invalidating the request first; ExtractResources
        /// and BuildResxTableJson each trigger this.
        /// </summary>
        private SiteProjection Aggregated
        {
            get
            {
		        // Resources must be online and carry the request's current label.
		        var resourceFilter = 
                    ResourceFilter.ONLINE 
                    & ResourceFilter.ByLabel(HistoricalRequest.Options.Label);

		        // Alarm resources are excluded unless the generic setting allows them.
		        if (!GenericSettings.ShowAlarmResourcesInHistoricalData)
                    resourceFilter &= !ResourceFilter.ALARMS;

                var deviceFilter = DeviceFilter.ONLINE;
                HistoricalRequest.Invalidate();
                var projection = new SiteProjection(HistoricalRequest.AggregatedHierarchy, null, deviceFilter.Condition, resourceFilter.Condition)
                {
                    RemoveEmptyItems = true,
                };

                return projection;
            }
        }

        /// <summary>
        /// Session-scoped profile; assigning it replaces the request's BaseProfile, which is how
        /// LoadProfile and SaveProfile switch the active profile.
        /// </summary>
        private HistoricalDataProfile HistoricalProfile
        {
            get { return SessionHelper.DataSession.Request.BaseProfile; }
            set { SessionHelper.DataSession.Request.BaseProfile = value; }
        }

        /// <summary>
        /// The session's request; all handlers share it through this property.
        /// </summary>
        private IHistoricalDataRequest HistoricalRequest
        {
            get { return SessionHelper.DataSession.Request; }
        }
    }
}
