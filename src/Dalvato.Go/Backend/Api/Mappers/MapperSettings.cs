/*
 * Settings objects that mappers pick out of a shared list by type. The localized kind resolves its
 * culture from itself first, then from the first other localized entry that has a culture, and
 * finally falls back to en-GB.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Dalvato.Go.Backend.Api.Mappers
{
    public class MapperSettings
    {
    }

    public class LocalizedMapperSettings:MapperSettings
    {
        public CultureInfo Culture { get; set; }

        public CultureInfo GetCulture(List<MapperSettings> otherSettings)
        {
            if (Culture != null)
                return Culture;

            LocalizedMapperSettings otherLocalized = null;

            if (otherSettings != null)
            {
                otherLocalized = otherSettings.OfType<LocalizedMapperSettings>().FirstOrDefault(x => x.Culture != null);
            }

            if (otherLocalized != null)
            {
                // The resolved culture is stored, so later calls return it even if the list
                // changes.
                Culture = otherLocalized.Culture;
            }
            else
            {
                Culture = new CultureInfo("en-GB");
            }

            return Culture;
        }

        public string GetCultureCode(List<MapperSettings> otherSettings)
        {
            return GetCulture(otherSettings).Name;
        }
    }
}
