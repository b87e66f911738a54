/*
 * Turns live, raw and historical resource values into display strings, and also supplies resource
 * names, translated measurement units and a sort order for resource lists. Live values go through
 * a glyph check, then text conversion, then an optional fallback value, metadata marks, verbose
 * status suffixes and the unit pattern. Historical values follow the same route through their own
 * glyph rules and InternalResourceValue. Global switches in GenericSettings change the output,
 * notably verbose representation, the "(*)" marker, whether stored historical values are shown and
 * the precision for algorithm devices. Translation goes through DictionaryFacade and
 * TranslationEntry for the given culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Business.Data;
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.Business.Data.ParameterValues;
using Dalvato.Go.Business.Lean;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Lean;
using Dalvato.Go.Business.Network.Physical;
using Dalvato.Go.Business.Parameters;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Scheduler;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Presentation.Common
{
    /// <summary>This is the key class for unified presentation format.
    /// </summary>
    public static class ResourceFormatter
    {
        #region Visualization

        #region Physical devices

        /// <summary>Returns a formatted string for a resource value given its last (current) value.</summary>
        public static string Value(IGeneralValue resourceValue, ValuePresentationOptions options)
        {
            // A null value and a value with no resource are treated alike here, so every later
            // step may dereference resourceValue.Resource without further checks.
            IGeneralResource rsrc = resourceValue != null ? resourceValue.Resource : null;

            // With verbose representation on, a missing resource always reads "N/A", even when
            // glyphs are off; otherwise it reads "???" with glyphs and an empty string without.
            if (rsrc == null)
                return GenericSettings.VerboseResourceValueRepresentation ? "N/A" : options.UseGlyphs ? "???" : "";

            /* Alarm: */
            var glyph = GetGlyph(resourceValue);

            // The else binds to the inner if: a glyph with UseGlyphs returns the glyph (plus a
            // verbose suffix if enabled), and a glyph without UseGlyphs blanks the whole value
            // rather than falling through to text.
            if (glyph != null)
                if (options.UseGlyphs)
                    return !GenericSettings.VerboseResourceValueRepresentation ? glyph : glyph + " " + GetVerboseSuffix(resourceValue);
                else
                    return string.Empty;

            /* Other cases: */
            var textRep = GetTextValue(resourceValue, options);

            // Unevaluable is tested as a flag, so it matches even when other status bits are set;
            // the marker only appears when glyphs are on and the global setting asks for it.
            if (options.UseGlyphs && (resourceValue.DataAcquisitionStatus & ValueStatus.Unevaluable) == ValueStatus.Unevaluable &&
                GenericSettings.AppendUnableToEvaluateIfErroneous)
            {
                // A value flagged unevaluable with text "12.5" becomes "12.5(*)", unless a
                // fallback value replaces the text below.
                textRep += "(*)";
            }

            // The fallback replaces textRep completely, including any "(*)" added above. It is
            // formatted through the historical overload with a synthetic device value that is
            // Present and has no external status, so the device checks in the historical GetGlyph
            // do not block it.
            if (options.Fallback && resourceValue.Metadata.FallbackValue != null)
                textRep = Value(resourceValue.Metadata.FallbackValue, new HistoricalDeviceValue { External = DeviceStatus.None, Historical = HistoricalStatus.Present }, resourceValue.Resource, options);

            // Metadata marks are added after the fallback step, so they still reflect the original
            // value's metadata.
            if (options.UseMetadataGlyphs)
                textRep += MetadataStatuses(resourceValue.Metadata);

            // Both the global verbose switch and the per-call AllowVerbose must be true before
            // status symbols are appended.
            if (GenericSettings.VerboseResourceValueRepresentation && options.AllowVerbose)
            {
                // Only an exact Invalid status adds the "..." flag; combined flags do not. When
                // the flag is empty the result has two spaces before the symbol, and only the
                // final Trim removes spaces at the ends.
                string invalidDataFlag = resourceValue.DataAcquisitionStatus == ValueStatus.Invalid ? "..." : string.Empty;
                // Unlike the glyph path, this symbol comes from the value's external state even
                // when data acquisition is invalid.
                textRep += " " + invalidDataFlag + " " + ExternalStateSymbol(resourceValue.External);
            }

            // options.Pattern receives the text as {0} and the translated unit as {1}; e.g.
            // pattern "{0} {1}", text "21.5" and unit "kW" give "21.5 kW", and an invisible unit
            // gives "21.5 ", which Trim cuts back to "21.5".
            return (options.IncludeMeasurementUnit ? string.Format(options.Pattern, textRep, MeasurementUnit(options.Culture, resourceValue.Resource)) : textRep).Trim();
        }

        /// <summary>Returns a formatted string for a resource value given its last (current) value.</summary>
        public static string Value(AbstractDataValue value, IGeneralDevice device, ValuePresentationOptions options)
        {
            // A null value gives "???" or empty without looking at the device, so device may be
            // null here.
            if (value == null)
                return options.UseGlyphs ? "???" : string.Empty;

            // Device link, change and online state override any value, so a stale raw value is
            // never shown as current.
            var glyph = GetGlyph(value, device);

            if (glyph != null)
                return options.UseGlyphs ? glyph : string.Empty;

            // The same placeholder serves both for a missing number and for a value that has no
            // content.
            var undefinedValue = options.UseGlyphs ? "???" : string.Empty;

            // With AsNumber, the number is written with the culture's default numeric formatting
            // and no special value translation; otherwise CultureFormatter formats the boxed
            // value.
            return (options.AsNumber
                        ? value.AsNumber.HasValue ? value.AsNumber.Value.ToString(options.Culture) : undefinedValue
                        : value.HasValue ? CultureFormatter.Format(value.AsObject, options.Culture) : undefinedValue).Trim();
        }

        /// <summary>
        /// Builds the text part of a live value, after Value has handled glyphs; resourceValue and
        /// its resource are expected to be non-null here.
        /// </summary>
        private static string GetTextValue(IGeneralValue resourceValue, ValuePresentationOptions options)
        {
            // The caller has already returned for a null resource, so rsrc is non-null.
            var rsrc = resourceValue.Resource;
            // Algorithm devices format numbers with the configurable precision pattern instead of
            // the general culture formatter.
            var appliancePathIsAlgorithm = rsrc.Device.IsAlgorithm;
            // The placeholder when no value can be shown: "???" with glyphs, empty without.
            var emptyPattern = options.UseGlyphs ? "???" : string.Empty;

            // The AsNumber path skips value translations, acquisition status and the type
            // dispatch, and uses only AsNumber.
            if (options.AsNumber)
            {
                // Reads the value's own numeric view, which has no value for content that cannot
                // be read as a number.
                var numericValue = resourceValue.AsNumber;

                // A value without a numeric view becomes the placeholder rather than zero.
                if (!numericValue.HasValue)
                    return emptyPattern;

                // Non-algorithm devices use the culture's default numeric formatting here, not the
                // Numeric helper used on the text path.
                return appliancePathIsAlgorithm ? numericValue.Value.ToString(ResourceFormatter.NumericIEEE745Format, options.Culture) : numericValue.Value.ToString(options.Culture);
            }

            /* If the resource value has a translatable description, then that takes precedence
             * over everything else */
            TranslatableDescription specialValueMap = null;

            // Only physical resources carry a value translation table, and the lookup runs before
            // the acquisition check, so a translated value is shown even when its status is not
            // Acquired.
            if (rsrc is PhysicalResource && resourceValue != null)
                specialValueMap = ((PhysicalResource)rsrc).LookupValueTranslation(resourceValue.AsObject);

            // A match wins over every type-specific formatting below.
            if (specialValueMap != null)
                return Translation.TranslatableDescription(options.Culture, specialValueMap);

            // Acquired is tested as a flag; any value missing it shows the placeholder.
            var isValueValid = (resourceValue.DataAcquisitionStatus & ValueStatus.Acquired) == ValueStatus.Acquired;

            // A value not marked Acquired shows the placeholder here, with no glyph, since Value
            // has already checked for glyphs.
            if (!isValueValid)
                return emptyPattern;

            /* Stuff could've been previously acquired: */
            var possiblyAcquiredValue = resourceValue as AcquiredValue;
            // An AcquiredValue is replaced by its specialized form so that the interface checks
            // below see the concrete alarm, boolean, numeric or string value.
            var acquiredValue = possiblyAcquiredValue != null ? possiblyAcquiredValue.GetSpecialized() : resourceValue;
            // The four locals receive the casts inside the conditional expression below, one per
            // supported value kind.
            IGeneralValueAlarmState alarmState;
            IGeneralValueBoolean activeState;
            IGeneralValueNumeric num;
            IGeneralValueString txt;

            // The checks run in order alarm state, boolean, numeric, string; the first interface
            // that matches decides the format, and a value implementing none of them gives the
            // placeholder.
            return (alarmState = acquiredValue as IGeneralValueAlarmState) != null ?
            AlarmState(alarmState, options.Culture) : (activeState = acquiredValue as IGeneralValueBoolean) != null ? Boolean(rsrc.ResourceType, activeState.Last, options.Culture) : (num = acquiredValue as IGeneralValueNumeric) != null ? (appliancePathIsAlgorithm ? num.Last.ToString(ResourceFormatter.NumericIEEE745Format, options.Culture) : Numeric(num.Last, options.Culture)) : (txt = acquiredValue as IGeneralValueString) != null ? Text(txt.Last) : emptyPattern;
        }

        /// <summary>Returns a formatted string for a resource value given its last (current) value.</summary>
        public static string ValueOrEmpty(CultureInfo culture, HistoricalResourceValue resourceValue, HistoricalDeviceValue deviceValue, IGeneralResource resource)
        {
            // Without a resource nothing can be looked up or translated, so the result is empty,
            // not a glyph.
            if (resource == null)
            {
                return string.Empty;
            }

            // Fixed options for history views: fallback values, glyphs and metadata marks are on,
            // units are off, so Pattern is never applied.
            var options = new ValuePresentationOptions
                          {
                              Culture = culture,
                              Fallback = true,
                              UseGlyphs = true,
                              IncludeMeasurementUnit = false,
                              UseMetadataGlyphs = true,
                              AsNumber = false,
                              Pattern = "{0}"
                          };

            // Everything else, including the "???" for a missing value, is decided by the general
            // historical overload.
            return Value(resourceValue, deviceValue, resource, options);
        }

        /// <summary>Returns a formatted string for a resource value.</summary>
        public static string Value(HistoricalResourceValue resourceValue, HistoricalDeviceValue deviceValue, IGeneralResource resource, ValuePresentationOptions options)
        {
            // A historical record that is not Present gives an empty string before any glyph
            // logic, so GetGlyph sees a non-Present resource status only when resourceValue is
            // null.
            if (resourceValue != null && resourceValue.Historical != HistoricalStatus.Present)
            {
                return string.Empty;
            }

            // A null record also lands here, since the check above only runs for non-null records.
            if (resourceValue?.Value == null || resource == null)
            {
                return options.UseGlyphs ? "???" : string.Empty;
            }

            // The resource id lets virtual resources skip the no-link glyph.
            string glyph = GetGlyph(resourceValue, deviceValue, resource.Id);

            // Only a non-null glyph stops formatting; GetGlyph returns null when stored values
            // should still be shown despite a device state.
            if (glyph != null)
            {
                return options.UseGlyphs ? glyph : string.Empty;
            }

            // Holds the text before metadata marks and the unit pattern are added.
            string formattedValue;
            // The fallback is formatted recursively with a synthetic device value that is Present
            // and has no external status, so only the fallback's own resource status can raise a
            // glyph.
            if (options.Fallback && resourceValue.Metadata.FallbackValue != null)
            {
                // Recursion on the fallback value; a fallback whose own metadata has a fallback
                // would be followed again.
                formattedValue = Value(resourceValue.Metadata.FallbackValue, new HistoricalDeviceValue { External = DeviceStatus.None, Historical = HistoricalStatus.Present }, resource, options);
            }
            else
            {
                // Stored raw values are converted by resource type in InternalResourceValue, which
                // returns an empty string for unsupported combinations.
                formattedValue = InternalResourceValue(resourceValue.Value, resource, options);
            }

            // The mark comes from the original record's metadata, even when the fallback text was
            // used.
            if (options.UseMetadataGlyphs)
            {
                // Adds "*" when the metadata has Defrost set, otherwise nothing.
                formattedValue += MetadataStatuses(resourceValue.Metadata);
            }

            // Same unit and Trim handling as the live overload.
            return (options.IncludeMeasurementUnit ? string.Format(options.Pattern, formattedValue, MeasurementUnit(options.Culture, resource)) : formattedValue).Trim();
        }
        #endregion Physical devices

        #region Algorithmic devices
        /// <summary>Returns a readonly collection of general resources sorted by device path and resource coordinates.</summary>
        /// <param name="resources">An enumerable list of resources.</param>
        /// <param name="sorting">The desired sorting.</param>
        /// <returns>A readonly collection of general resources.</returns>
        public static ReadOnlyList<IGeneralResource> Sorted(this IEnumerable<IGeneralResource> resources, ResourceSorting sorting)
        {
            // Copying into a new list leaves the caller's sequence unchanged; List.Sort is not
            // stable, so equal items may change relative order.
            var array = new List<IGeneralResource>(resources);
            // The sorting mode is captured by the lambda, so one comparer serves every mode.
            array.Sort((x, y) => Comparison(x, y, sorting));
            // The result wraps the sorted copy, not the input sequence.
            return new ReadOnlyList<IGeneralResource>(array);
        }

        /// <summary>Non-standard comparator for custom sorting.</summary>
        /// <param name="x">general IResource instance.</param>
        /// <param name="y">other general IResource instance.</param>
        /// <returns>The comparison result.</returns>
        private static int Comparison(IGeneralResource x, IGeneralResource y, ResourceSorting sorting)
        {
            // Two nulls compare equal.
            if (x == null && y == null)
            {
                return 0;
            }

            // Null resources sort after all non-null ones.
            if (x == null)
            {
                return 1;
            }

            // Mirror of the check above, keeping the order antisymmetric.
            if (y == null)
            {
                return -1;
            }

            // Both resources must have ElementCoordinates coordinates; the cast throws for any
            // other coordinates type.
            var xpath = ((ElementCoordinates)x.Coordinates).DeviceCoordinates;
            var ypath = ((ElementCoordinates)y.Coordinates).DeviceCoordinates;
            // Type ranks come from TypeOrder rather than the enum values, so e.g. Hidden (3) sorts
            // before DigitalAdjustable (4).
            int xtypeValue = TypeOrder(x.ResourceType);
            int ytypeValue = TypeOrder(y.ResourceType);
            // Default comparers for the integer ranks and for the bool of the analog test.
            var cmptr = Comparer<int>.Default;
            // Comparer<bool> ranks false before true; AnalogsFirst negates it.
            var predicateCmptr = Comparer<bool>.Default;

            // Each mode compares keys in its own order and, on a full tie, breaks out to the
            // overall coordinate comparison below.
            switch (sorting)
            {
                // Device coordinates first, then type rank, then index; e.g. two resources on one
                // device, Digital index 2 and Analog index 5, sort Analog first because rank 0 <
                // 2.
                case ResourceSorting.ByDeviceThenTypeThenIndex:
                {
                    // Resources of different devices never get to the type or index keys.
                    var coords = xpath.CompareTo(ypath);

                    // Device order decides whenever the two devices differ.
                    if (coords != 0)
                    {
                        return coords;
                    }

                    // Type rank is compared only for resources on the same device.
                    var type = cmptr.Compare(xtypeValue, ytypeValue);

                    if (type != 0)
                    {
                        return type;
                    }

                    // The index decides only between resources of the same device and type rank.
                    var index = x.Index.CompareTo(y.Index);

                    if (index != 0)
                    {
                        return index;
                    }

                    // A full tie falls through to the overall coordinate comparison after the
                    // switch.
                    break;
                }
                // Same as the mode above without the index step; ties go straight to the overall
                // coordinate comparison.
                case ResourceSorting.ByDeviceThenType:
                {
                    var coords = xpath.CompareTo(ypath);

                    if (coords != 0)
                    {
                        return coords;
                    }

                    var type = cmptr.Compare(xtypeValue, ytypeValue);

                    if (type != 0)
                    {
                        return type;
                    }

                    break;
                }
                // The negation puts analog resources before non-analog ones; within each group,
                // device and type order apply as above.
                case ResourceSorting.AnalogsFirst:
                {
                    // Because Comparer<bool> ranks false first, negating it ranks an analog
                    // resource before a non-analog one.
                    var analogOrder = -1 * predicateCmptr.Compare(IsOfAnalogType(x), IsOfAnalogType(y));

                    if (analogOrder != 0)
                    {
                        return analogOrder;
                    }

                    // Within the analog and the non-analog group, device coordinates come next.
                    var coords = xpath.CompareTo(ypath);

                    if (coords != 0)
                    {
                        return coords;
                    }

                    // Type rank comes last among the explicit keys of this mode.
                    var type = cmptr.Compare(xtypeValue, ytypeValue);

                    if (type != 0)
                    {
                        return type;
                    }

                    break;
                }
            }

            // Used on full ties and for any sorting value not handled above, so every mode ends
            // with the full coordinate order.
            return x.Coordinates.CompareTo(y.Coordinates);
        }

        /// <summary>Type ordering inner function.</summary>
        /// <param name="type">The resource type to order.</param>
        /// <returns>The ordered value.</returns>
        private static int TypeOrder(ResourceType type)
        {
            // Ranks: Analog 0, AnalogAdjustable 1, Digital 2, Hidden 3, DigitalAdjustable 4, Alarm
            // 5; any other type gets -1 and so sorts before all of them.
            switch (type)
            {
                case ResourceType.Analog:
                    return 0;
                case ResourceType.AnalogAdjustable:
                    return 1;
                case ResourceType.Digital:
                    return 2;
                case ResourceType.DigitalAdjustable:
                    return 4;
                case ResourceType.Hidden:
                    return 3;
                case ResourceType.Alarm:
                    return 5;
                default:
                    return -1;
            }
        }
        #endregion Algorithmic devices

        #region Measurement Units

        /// <summary>
        /// Provides the aggregated translation for composite measurement units.
        /// It tries to find a valid translation for each of the specified units and joins the set again using a "/" character.
        /// A single unit will return its translation.
        /// </summary>
        /// <param name="culture">Text culture.</param>
        /// <param name="measurementUnitCodes">The measurement unit codes.</param>
        /// <returns>Any "/" separated resulting translation.</returns>
        public static string AggregatedMeasurementUnit(CultureInfo culture, IEnumerable<string> measurementUnitCodes)
        {
            // Each code is translated on its own and empty results (invisible or empty codes) are
            // dropped before joining; e.g. codes "A" and "" give "A", and an empty sequence gives
            // an empty string.
            return string.Join("/", measurementUnitCodes.Select(mu => MeasurementUnit(culture, mu)).Where(translation => !string.IsNullOrEmpty(translation)));
        }

        /// <summary>Returns the translated measurement units available for a parameter.</summary>
        /// <param name="culture">
        /// The culture.
        /// </param>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        /// <returns>
        /// All the available measurement units as a list/divider delimited <see cref="string"/>.
        /// </returns>
        public static string AvailableMeasurementUnits(CultureInfo culture, DeviceParameterAbstractInstance parameter)
        {
            // Unlike AggregatedMeasurementUnit, this passes empty translations of invisible units
            // to Listing without filtering them first.
            return parameter.AvailableMeasurementUnits.Select(um => MeasurementUnit(culture, um)).Listing("/");
        }

        /// <summary>Returns true if the specified measurement unit is not to be visible.</summary>
        /// <param name="measurementUnitCode">The measurement unit's code.</param>
        /// <returns>True if the measurement unit is not visible or false otherwise.</returns>
        public static bool IsInvisibleMeasurementUnit(string measurementUnitCode)
        {
            // Null, empty and any code in the P0435Constants invisible list count as invisible,
            // and MeasurementUnit turns them into an empty string.
            return string.IsNullOrEmpty(measurementUnitCode) || P0435Constants.InvisibleMeasurementUnits.Contains(measurementUnitCode);
        }

        /// <summary>
        /// A centralized method for measurement unit code translation.
        /// </summary>
        /// <param name="culture">Text culture.</param>
        /// <param name="measurementUnit">The measurement unit code.</param>
        /// <returns>A string representing the measurement unit code in the current labels culture.</returns>
        public static string MeasurementUnit(CultureInfo culture, string measurementUnit)
        {
            // Invisible units return before any dictionary lookup.
            if (IsInvisibleMeasurementUnit(measurementUnit))
            {
                return string.Empty;
            }

            // A null culture falls back to the system language, so callers may pass null.
            culture = culture ?? GenericSettings.SystemLanguage.Culture;

            // Searches the dictionary in the current labels culture within the labels category
            if (!DictionaryFacade.GetDictionary(culture.Name).LabelExists(measurementUnit))
            {
                // A code with no label in that culture's dictionary is shown as the raw code
                // rather than as an empty string.
                return measurementUnit;
            }

            // Reached only when the label exists in the dictionary for this culture.
            return TranslationEntry.TranslateCode(measurementUnit, culture.Name);
        }

        /// <summary>Returns the translated measurement unit of a resource.</summary>
        /// <param name="culture">
        /// The culture.
        /// </param>
        /// <param name="resource">
        /// The resource.
        /// </param>
        /// <returns>
        /// The measurement unit, or the "/" delimited measurement units, of the resource.
        /// When there isn't a valid measurement unit, the method returns an empty string.
        /// </returns>
        public static string MeasurementUnit(CultureInfo culture, IGeneralResource resource)
        {
            // Resources are checked in order: single code, literal unit text, then the code list.
            if (resource == null)
            {
                return string.Empty;
            }

            // A non-empty single code wins and goes through the translation and visibility rules.
            if (!string.IsNullOrEmpty(resource.MeasurementUnitCode))
            {
                return MeasurementUnit(culture, resource.MeasurementUnitCode);
            }

            // A literal unit is returned untranslated, and because only null is skipped, an empty
            // literal stops the search and yields an empty string.
            if (resource.MeasurementUnit != null)
            {
                return resource.MeasurementUnit;
            }

            // Without any of the three sources the unit is empty.
            if (resource.MeasurementUnitCodeList == null)
            {
                return string.Empty;
            }

            // Several codes are translated one by one and joined with "/".
            return AggregatedMeasurementUnit(culture, resource.MeasurementUnitCodeList);
        }
    #endregion Measurement Units

    #region Names

    /// <summary>Returns the name of the specified resource with an specific priority (Text, Long, Short or Alias).
    /// </summary>
    /// <param name="culture">Text culture.</param>
    /// <param name="resource">A general network <see cref="IGeneralResource"/> resource.</param>
    /// <param name="priority">The text to be returned depending on the <see cref="NamingPriority"/>.</param>
    /// <returns>The resource name.</returns>
    /// <exception cref="ArgumentOutOfRangeException">Thrown when naming priority is invalid.</exception>
    public static string Name(CultureInfo culture, IGeneralResource resource, NamingPriority priority)
    {
        // An alias counts only when it is non-empty, so the fallback modes skip empty aliases.
        bool hasAlias = !string.IsNullOrEmpty(resource.ShortAlias);
        bool hasLong = !string.IsNullOrEmpty(resource.LongAlias);

        // Propagating data from resource
        string alias = resource.ShortAlias;
        // The long alias serves both as a name of its own and as the second fallback step.
        string ld = resource.LongAlias;
        // The long name is built for every call: a non-void translation wins, then a translatable
        // description, then a text derived from the resource id.
        string text = resource.Translation.IsVoid
                          ? (resource.Description != null
                                 ? Translation.TranslatableDescription(culture, resource.Description)
                                 : Translation.ResourceId(culture, resource.Id))
                          : resource.Translation[culture];
        // The short name is used unchanged, with no translation.
        string sd = resource.ShortName;

        // Returning naming result based on priority
        switch (priority)
        {
            // The four single-source priorities return their text even when it is null or empty.
            case NamingPriority.LongName:
            {
                return text;
            }
            case NamingPriority.ShortName:
            {
                return sd;
            }
            case NamingPriority.LongAlias:
            {
                return ld;
            }
            case NamingPriority.ShortAlias:
            {
                return alias;
            }
            // Short alias, else long alias, else short name.
            case NamingPriority.ShortAliasThenAliasThenShortName:
            {
                if (hasAlias)
                {
                    return alias;
                }

                if (hasLong)
                {
                    return ld;
                }

                return sd;
            }

            // As above but ending with the long name instead of the short name.
            case NamingPriority.ShortAliasThenAliasThenLongName:
            {
                if (hasAlias)
                {
                    return alias;
                }

                if (hasLong)
                {
                    return ld;
                }

                return text;
            }

            // Skips the long alias entirely.
            case NamingPriority.ShortAliasThenShortName:
            {
                if (hasAlias)
                {
                    return alias;
                }

                return sd;
            }

            // Ignores the short alias.
            case NamingPriority.LongAliasThenLongName:
            {
                if (hasLong)
                {
                    return ld;
                }

                return text;
            }

            default:
            {
                // Any other priority value, including undefined enum values, throws.
                throw new ArgumentOutOfRangeException("priority");
            }
        }
    }

    #endregion Names

    #endregion Visualization

    /// <summary>
    /// Formats a stored raw value according to the resource's ValueType, with value translations
    /// first and alarm states as a special case; an unsupported value type or mismatched boxed type
    /// gives an empty string.
    /// </summary>
    private static string InternalResourceValue(object value, IGeneralResource resource, ValuePresentationOptions options)
        {
            if (value == null)
                return string.Empty;

            // Value translations are skipped in number mode so that the raw figure is shown.
            if (!options.AsNumber)
            {
                // If the resource value has a translatable description, then that takes precedence
                // over everything else:

                TranslatableDescription specialValueMap = null;

                // Only physical resources have a value translation table.
                if (resource is PhysicalResource)
                    specialValueMap = ((PhysicalResource)resource).LookupValueTranslation(value);

                // A translated value takes precedence over all other formatting.
                if(specialValueMap != null)
                    return Translation.TranslatableDescription(options.Culture, specialValueMap);
            }

            /* Alarm: */
            if (resource.ResourceType == ResourceType.Alarm && (value is AlarmInternalState || value is bool))
            {
                // Alarm resources accept either a stored alarm state or a plain bool; other boxed
                // types fall through to the ValueType switch.
                AlarmInternalState alarmState;

                // A stored alarm state is used as it is; only a bool is mapped below.
                if (value is AlarmInternalState)
                    alarmState = (AlarmInternalState)value;
                else
                    alarmState = ((bool)value) ? AlarmInternalState.Active : AlarmInternalState.Inactive;

                // Both modes go through AlarmFormatter, the text mode for a translated state and
                // the number mode for its numeric form.
                return !options.AsNumber ? AlarmFormatter.GetAlarmInternalState(options.Culture, alarmState) : AlarmFormatter.GetAlarmInternalStateAsNumber(options.Culture, alarmState);
            }

            /* In all non identified cases, we return an empty string (well, a-la .NET way): */
            switch (resource.ValueType)
            {
                // A non-string value gives null here rather than an empty string.
                case DataValueType.Text:
                    // Strings are shown as stored, untranslated.
                    return value as string;

                // Only boxed decimals are formatted; other numeric types such as double or int
                // give an empty string.
                case DataValueType.Numeric:
                    // The boxed type must be decimal for the cast below.
                    if (value is decimal)
                    {
                        var dec = (decimal) value;

                        // Algorithm devices use the configurable precision pattern.
                        if (resource.Device.IsAlgorithm)
                            return dec.ToString(NumericIEEE745Format, options.Culture);
                        
                        // Up to three decimals, trailing zeros dropped; e.g. 12.34567m gives
                        // "12.346" and 4.5m gives "4.5" in an invariant-style culture.
                        return dec.ToString("0.###", options.Culture);
                    }

                    // A numeric resource with a value that is not a decimal shows as empty.
                    return string.Empty;

                // Booleans become translated on/off or active/inactive text, or 1/0 in number
                // mode.
                case DataValueType.Boolean:
                    // A non-bool counts as false only when Equals(0) holds, which for boxed
                    // numbers means an int zero; e.g. boxed 0 gives false and boxed 5 gives true.
                    var bval = value is bool ? (bool) value : !value.Equals(0);
                    // Number mode writes 1 or 0 through CultureFormatter instead of text.
                    return !options.AsNumber ? Boolean(resource.ResourceType, bval, options.Culture) : CultureFormatter.Format(bval ? 1 : 0, options.Culture);

                // Only a boxed DateTime is formatted; anything else gives an empty string.
                case DataValueType.DateTime:
                    // The boxed type must be DateTime for the cast below.
                    if (value is DateTime)
                    {
                        var date = (DateTime) value;

                        // Number mode writes the tick count, not a date text.
                        return !options.AsNumber ? CultureFormatter.Format(date, options.Culture) : CultureFormatter.Format(date.Ticks, options.Culture);
                    }

                    // A date resource with a value that is not a DateTime shows as empty.
                    return string.Empty;
            }

            // Reached for value types the switch does not list.
            return string.Empty;
        }

        /// <summary>
        /// Maps an external device state to a short status symbol for verbose output.
        /// </summary>
        private static string ExternalStateSymbol(DeviceStatus? state)
        {
            // No state at all gets its own symbol, distinct from None.
            if (!state.HasValue)
            {
                return "ᴺᴬ";
            }

            // Maintenance is tested before NoLink, so a state with both flags shows the
            // maintenance symbol.
            if ((state & DeviceStatus.Maintenance) == DeviceStatus.Maintenance)
            {
                return "ᴹᴺ";
            }

            // Reached only when the Maintenance flag is absent.
            if ((state & DeviceStatus.NoLink) == DeviceStatus.NoLink)
            {
                return "ᴺᴸ";
            }

            // Only exactly None reaches this symbol; any other combination not caught above falls
            // to the last one.
            if (state == DeviceStatus.None)
            {
                return "ᴼᴷ";
            }

            // Any other state combination gets this symbol.
            return "ᴺᴵ";
        }

        /// <summary>
        /// Same precedence as ExternalStateSymbol (maintenance, then no link, then exactly None,
        /// then the rest), but yields a translated name.
        /// </summary>
        private static string ExternalStateName(CultureInfo culture, DeviceStatus state)
        {
            TranslationEntry entry;

            if ((state & DeviceStatus.Maintenance) == DeviceStatus.Maintenance)
            {
                // Maintenance is checked first, so it wins over NoLink when both flags are set.
                entry = DictionaryConstants.MAINTENANCE_EXTERNAL_STATE;
            }
            else if ((state & DeviceStatus.NoLink) == DeviceStatus.NoLink)
            {
                entry = DictionaryConstants.NO_LINK_EXTERNAL_STATE;
            }
            else if (state == DeviceStatus.None)
            {
                // Exactly None maps to the running entry.
                entry = DictionaryConstants.DATA_ACQUISITION_RUNNING_EXTERNAL_STATE;
            }
            else
            {
                // Any other combination of flags maps to this entry.
                entry = DictionaryConstants.NONE_EXTERNAL_STATE;
            }

            // The chosen entry is translated into the requested culture.
            return entry.Translate(culture);
        }

        /// <summary>
        /// Translates a live alarm state, with an extra mark in verbose mode.
        /// </summary>
        private static string AlarmState(IGeneralValueAlarmState value, CultureInfo cultureCode)
        {
            // IsAwake picks active or inactive, and a Confirmed state then overrides either.
            var entry = value.IsAwake ? DictionaryConstants.ACTIVE : DictionaryConstants.INACTIVE;

            if (value.Last == AlarmInternalState.Confirmed)
            {
                // A Confirmed state is shown as confirmed whatever IsAwake says.
                entry = new TranslationEntry("alarms", "Confirmed");
            }

            // The chosen entry is translated into the requested culture before the mark is added.
            var translated = entry.Translate(cultureCode);
            // In verbose mode an active alarm not yet confirmed gets a trailing " §".
            var ackNotice = GenericSettings.VerboseResourceValueRepresentation && value.Last == AlarmInternalState.NotConfirmedActive ? " §" : string.Empty;
            // Without verbose mode, or for any other state, the mark is empty.
            return translated + ackNotice;
        }

        /// <summary>
        /// Returns null unless all three conditions hold: a lean hierarchy resource, an alarm-state
        /// value and a status of exactly Invalid.
        /// </summary>
        private static string RawAlarmValueSpecialCase(IGeneralValue resourceValue, ValuePresentationOptions options)
        {
            // Any other kind of resource is left to the normal formatting.
            if (!(resourceValue.Resource is LeanHierarchyResource))
                return null;

            // The value must expose the alarm-state interface to reach its raw value.
            var alarmState = resourceValue as IGeneralValueAlarmState;

            if (alarmState == null)
                return null;

            // Only an exactly Invalid status uses the raw value; combined flags do not.
            if (resourceValue.DataAcquisitionStatus != ValueStatus.Invalid)
                return null;

            // A missing raw boolean counts as false and so shows as inactive.
            var entry = alarmState.LastRawValue.AsBoolean.GetValueOrDefault() ? DictionaryConstants.ACTIVE : DictionaryConstants.INACTIVE;
            // The chosen entry is translated into the requested culture.
            return entry.Translate(options.Culture);
        }

        /// <summary>
        /// Text for true per resource type; types not listed here, such as Analog, fall through in
        /// Boolean.
        /// </summary>
        private static readonly Dictionary<ResourceType, TranslationEntry> MapTrueByType = new Dictionary<ResourceType, TranslationEntry>
                                                                                               {
                                                                                                   {ResourceType.Alarm, DictionaryConstants.ACTIVE},
                                                                                                   {ResourceType.Digital, DictionaryConstants.ACTIVE},
                                                                                                   {ResourceType.DigitalAdjustable, DictionaryConstants.ON}
                                                                                               };

        /// <summary>
        /// Text for false, with the same three types as the true map.
        /// </summary>
        private static readonly Dictionary<ResourceType, TranslationEntry> MapFalseByType = new Dictionary<ResourceType, TranslationEntry>
                                                                                                {
                                                                                                    {ResourceType.Alarm, DictionaryConstants.INACTIVE},
                                                                                                    {ResourceType.Digital, DictionaryConstants.INACTIVE},
                                                                                                    {ResourceType.DigitalAdjustable, DictionaryConstants.OFF}
                                                                                                };

        /// <summary>
        /// Looks up the translation for the value's truth in the type's map.
        /// </summary>
        private static string Boolean(ResourceType type, bool value, CultureInfo cultureCode)
        {
            // A type is looked up only in the map that matches the value.
            if (value && MapTrueByType.TryGetValue(type, out var trueTranslation))
            {
                return trueTranslation.Translate(cultureCode);
            }

            // Same lookup in the false map.
            if (!value && MapFalseByType.TryGetValue(type, out var falseTranslation))
            {
                return falseTranslation.Translate(cultureCode);
            }

            // A type missing from the maps is traced as an error, and formatting goes on with a
            // plain digit.
            Tracer.Trace((TraceScope)TraceLevel.Error, typeof(ResourceFormatter), "Boolean(ResourceType type, Boolean textualValue, Text culture)", new object[] { type, value, cultureCode }, "Unexpected resource type/textualValue type combination.");
            // The digit fallback is not translated.
            return value ? "1" : "0";
        }

        /// <summary>
        /// Culture-aware decimal text, used for non-algorithm numeric values.
        /// </summary>
        private static string Numeric(decimal value, CultureInfo culture) => CultureFormatter.Format(value, culture);

        /// <summary>
        /// Defrost is the only metadata flag shown, as "*"; no flag gives an empty string.
        /// </summary>
        private static string MetadataStatuses(ResourceValueMetadata metadata)
        {
            return metadata.Defrost ? "*" : "";
        }

        /// <summary>
        /// String values are shown as stored, with no translation.
        /// </summary>
        private static string Text(string value)
        {
            return value;
        }

        /// <summary>
        /// In verbose mode, Invalid data takes precedence over the device's external state symbol.
        /// </summary>
        private static string GetVerboseSuffix(IGeneralValue resourceValue)
        {
            // The null-conditional access lets a null value reach ExternalStateSymbol with no
            // state.
            return resourceValue?.DataAcquisitionStatus == ValueStatus.Invalid ? "ᴺᴵ" : ExternalStateSymbol(resourceValue?.External);
        }

        /// <summary>
        /// The precision setting is read on every use, so a change takes effect at the next
        /// formatted value.
        /// </summary>
        private static string NumericIEEE745Format
        {
            get
            {
                // Reads the current precision setting for algorithm device numbers.
                int precision = GenericSettings.AlgorithmNumericResourcesVisualizationPrecision.Value;

                // A negative precision selects the general "G" format instead of a fixed pattern.
                if (precision < 0)
                {
                    return "G";
                }

                // Otherwise the pattern starts with "0." and the rest is built by
                // StringHelper.Multiply from "#" and the precision.
                return "0." + StringHelper.Multiply("#", precision);
            }
        }

        /// <summary>
        /// Returns the placeholder that replaces a live value, or null when the value itself should
        /// be formatted.
        /// </summary>
        private static string GetGlyph(IGeneralValue resourceValue)
        {
            // The null-conditional access covers both a null value and a value without a resource.
            var rsrc = resourceValue?.Resource;

            if (rsrc == null)
            {
                return "N/A";
            }

            // Alarm resources never get a glyph, even when the device has no link or is offline.
            if (rsrc.IsAlarm)
            {
                return null;
            }

            // No link is checked before offline, so both cases show "---".
            if (rsrc.IsNoLink)
            {
                return "---";
            }

            // Hidden device values are masked only for non-virtual resources.
            if (rsrc.Device.HideResourceValue && !rsrc.IsVirtual)
            {
                return "???";
            }

            if (!rsrc.IsOnline)
            {
                return "---";
            }

            // Only exactly Maintenance matches here; combined flags do not.
            if (resourceValue.External == DeviceStatus.Maintenance)
            {
                return "///";
            }

            // Exact Invalid gives "???", while Erroneous is tested as a flag below.
            if (resourceValue.DataAcquisitionStatus == ValueStatus.Invalid)
            {
                return "???";
            }

            // Erroneous matches even when other status bits are set.
            if ((resourceValue.DataAcquisitionStatus & ValueStatus.Erroneous) == ValueStatus.Erroneous)
            {
                return "* *";
            }

            // No glyph: the caller formats the actual value.
            return null;
        }

        /// <summary>
        /// Raw-value version that looks only at the device, after the null value check.
        /// </summary>
        private static string GetGlyph(AbstractDataValue value, IGeneralDevice device)
        {
            // A null value gets the placeholder before the device is touched.
            if (value == null)
            {
                return "???";
            }

            // No link is checked before the change flag.
            if (device.IsNoLink)
            {
                return "---";
            }

            // A changed device hides its value behind "???".
            if (device.IsChanged)
            {
                return "???";
            }

            // An offline device shows "---".
            if (!device.IsOnline)
            {
                return "---";
            }

            // No glyph: the value is formatted.
            return null;
        }

        /// <summary>
        /// Historical version; returns null so that the stored value can still be shown.
        /// </summary>
        private static string GetGlyph(HistoricalResourceValue resource, HistoricalDeviceValue device, ResourceId resourceId)
        {
            // Verbose mode shows short codes for non-present records instead of leaving them
            // blank.
            var verbose = GenericSettings.VerboseResourceValueRepresentation;

            // When stored values should always be shown, the no-link, hard-error and maintenance
            // checks return null instead of a glyph.
            bool hideGlyphs = !GenericSettings.HistoricalAlwaysShowStoredValue;

            // A missing record gets the placeholder before any device field is read.
            if (resource == null)
            {
                return "???";
            }

            // Device status is checked before resource status, so a missing device record hides
            // any resource status.
            if (device.Historical != HistoricalStatus.Present)
            {
                // The indexer is used directly, so it must handle every non-present status.
                return verbose ? MapVerboseHistoricalStatus[device.Historical] : string.Empty;
            }

            // Reached only when the device record is present.
            if (resource.Historical != HistoricalStatus.Present)
            {
                return verbose ? MapVerboseHistoricalStatus[resource.Historical] : string.Empty;
            }

            // Virtual resource ids are exempt from the no-link glyph.
            if ((device.External & DeviceStatus.NoLink) == DeviceStatus.NoLink && !CompactResource.VirtualResourceIds.Contains(resourceId))
            {
                return hideGlyphs ? "---" : null;
            }

            // NotAcquired always gives "---", whatever the setting for stored values.
            if ((resource.Internal & ValueStatus.NotAcquired) == ValueStatus.NotAcquired)
            {
                return "---";
            }

            // With stored values shown, a hard error does not hide the value.
            if ((device.External & DeviceStatus.HardError) == DeviceStatus.HardError)
            {
                return hideGlyphs ? "???" : null;
            }

            // Maintenance follows the same rule as a hard error.
            if ((device.External & DeviceStatus.Maintenance) == DeviceStatus.Maintenance)
            {
                return hideGlyphs ? "///" : null;
            }

            // Both statuses are compared exactly, not as flags.
            if (resource.Internal == ValueStatus.Invalid || resource.Internal == ValueStatus.NotReady)
            {
                return "???";
            }

            // Erroneous is tested as a flag, so it matches combined statuses.
            if ((resource.Internal & ValueStatus.Erroneous) == ValueStatus.Erroneous)
            {
                return "* *";
            }

            // No glyph: the stored value is formatted.
            return null;
        }

        /// <summary>
        /// Short codes for historical statuses, used only in verbose mode by the historical
        /// GetGlyph.
        /// </summary>
        private static readonly Map<HistoricalStatus, string> MapVerboseHistoricalStatus = new Map<HistoricalStatus, string>("_X",
            HistoricalStatus.NotInConfiguration, "_niC",
            HistoricalStatus.NotToBeSaved, "_ntBS",
            HistoricalStatus.Void, "_V");

        /// <summary>Represents a predicate testing whether a resource is of analog type or not.</summary>
        public static readonly Predicate<IGeneralResource> IsOfAnalogType = r => r.ResourceType.IsAnalog();
    }

}
