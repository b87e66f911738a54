/*
 * Lazily loads an adaptive filter from an XML file in the backend folder and caches it. When the
 * file cannot be read or yields no filter, it falls back to the all-items profile.
 */
namespace Dalvato.Go.Supervisor
{
    using System;
    using System.IO;
    using Dalvato.Go.Business.Filters.Adaptive;
    using Dalvato.Go.Business.Profiles;
    using Dalvato.Go.Common;

    public static class EnergyResources
    {
        private const string FileName = "EnergyResourcesFilter.xml";
        private static AdaptiveFilter _filter;

        /// <summary>
        /// Once a value is cached, even the fallback, the file is never read again.
        /// </summary>
        public static AdaptiveFilter Filter => _filter ?? (_filter = LoadFilter());

        private static AdaptiveFilter LoadFilter()
        {
            try
            {
                using (StreamReader reader = new StreamReader(Path.Combine(Paths.BackendFolder, FileName)))
                {
                    AdaptiveFilter filter = AdaptiveFilter.Create(reader.ReadToEnd());
                    if (filter == null)
                        filter = FilteringProfile.All;

                    return filter;
                }
            }
            catch (Exception)
            {
                return FilteringProfile.All;
            }
        
        }
    }
}
