/*
 * Keeps static state shared by the services: trace scopes, a supervisor-supplied function that
 * finds the hierarchy guardian, and culture resolution. Hierarchy asks the guardian on every read
 * and raises SiteChanged whenever the hierarchy it returns is not the one seen last time. Until
 * SetSupervisor is called, Hierarchy is null.
 */
#region

using System;
using System.Globalization;
using Dalvato.Go.Business.Network;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.Delegates;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;

#endregion

namespace Dalvato.Go.Business.Services {
    public static class ServiceCommon {
        public static readonly TraceScope ServicesFlowScope = new TraceScope(TraceLevel.Flow, TraceScopes.Services, "Flow");
        public static readonly TraceScope ServicesScope = new TraceScope(TraceLevel.Flow, TraceScopes.Services);
        public static event SignalEventHandler SiteChanged;

        private static Func<IHierarchyGuardian> HierarchyGuardianFinder { get; set; }

        private static IGeneralHierarchy _cachedHierarchy;

        /// <summary>
        ///     Current General Hierarchy, as retrieved from Hierarchy Guardian, if one is set. Null Object pattern returning
        ///     null.
        /// </summary>
        public static IGeneralHierarchy Hierarchy {
            get {
                // With no finder set the whole chain gives null, and a first read then matches the
                // null cache without raising the event.
                var h = HierarchyGuardianFinder?.Invoke()
                    .GetHierarchy();
                // On interface-typed values this is a reference check, so only a different
                // instance counts as a site change.
                if (h == _cachedHierarchy) {
                    return _cachedHierarchy;
                }

                // The cache is updated before the event fires, so a handler that reads Hierarchy
                // gets the new instance without raising the event again, provided the guardian
                // keeps returning it.
                _cachedHierarchy = h;
                OnSiteChanged();
                return _cachedHierarchy;
            }
        }

        private static void OnSiteChanged() {
            SiteChanged?.Invoke();
        }


        /// <summary>
        /// A null or empty name, or a name CreateSpecificCulture rejects, falls back to the system
        /// language. The rejected case is traced first.
        /// </summary>
        public static CultureInfo DefineCultureInfo(String cultureName) {
            if (String.IsNullOrEmpty(cultureName)) {
                return CultureInfo.CreateSpecificCulture(GenericSettings.SystemLanguage);
            }
            try
            {
                return CultureInfo.CreateSpecificCulture(cultureName);
            }
            catch
            {
                Tracer.Trace(TraceLevel.Flow, typeof(ServiceCommon), nameof(DefineCultureInfo), null,
                    $"Culture '{cultureName}' is not a valid culture identifier. Switching to default culture: {GenericSettings.SystemLanguage}");
                return CultureInfo.CreateSpecificCulture(GenericSettings.SystemLanguage);
            }
        }

        /// <summary>
        /// Replaces the finder, and the next Hierarchy read compares against the old cached
        /// instance.
        /// </summary>
        public static void SetSupervisor(Func<IHierarchyGuardian> guardianFinder) {
            HierarchyGuardianFinder = guardianFinder;
        }
    }
}
