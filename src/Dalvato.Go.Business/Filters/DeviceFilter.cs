using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Common;

namespace Dalvato.Go.Business.Filters;

/// <summary>
/// Filter for <see cref="IGeneralDevice"/> instances.
/// </summary>
public sealed class DeviceFilter : GenericElementFilter<IGeneralDevice>
{
    #region Consts

    /// <summary>
    /// ONLINE and PHYSICAL are single shared instances, whereas One and Zero build a new filter on
    /// every access.
    /// </summary>
    public static readonly DeviceFilter ONLINE = new("online", d => d.IsOnline);

    public static readonly DeviceFilter PHYSICAL = new("physical", d => d.IsPhysical);

    #endregion

    #region Operator overloading

    public static DeviceFilter operator &(DeviceFilter a, DeviceFilter b)
    {
        return And(a, b, Zero) as DeviceFilter;
    }

    public static DeviceFilter operator |(DeviceFilter a, DeviceFilter b)
    {
        return Or(a, b, One) as DeviceFilter;
    }

    public static DeviceFilter operator ^(DeviceFilter a, DeviceFilter b)
    {
        return Xor(a, b, Zero, One) as DeviceFilter;
    }

    public static DeviceFilter operator !(DeviceFilter a)
    {
        return Not(a, Zero, One) as DeviceFilter;
    }

    #endregion

    #region FIXED

    /// <summary>
    /// One is a property, not a field, so setting Name on the returned filter never changes another
    /// caller's One.
    /// </summary>
    public static DeviceFilter One => new(_ => true) { Name = "ONE" };

    public static DeviceFilter Zero => new(_ => false) { Name = "ZERO" };

    #endregion

    #region By Names

    public static DeviceFilter ByRegexOnName(string regexPattern, bool caseSensitive)
    {
        var options = caseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase;
        // The pattern is parsed once per filter. An invalid pattern throws here, when the filter
        // is built, not when it is applied.
        var regex = new Regex(regexPattern, options);

        var filter = new DeviceFilter(regexPattern, device =>
        {
            // A non-empty alias wins. A null name is matched as an empty string, so ^$ matches a
            // device with neither name.
            var nameToMatch = !string.IsNullOrEmpty(device.LongAlias) ? device.LongAlias : device.LongName;
            return regex.IsMatch(nameToMatch ?? string.Empty);
        });

        return filter;
    }

    public static DeviceFilter ByWildcardsOnName(string wildcardPattern, bool caseSensitive)
    {
        var filter = ByRegexOnName(Wildcards.ToRegexPattern(wildcardPattern), caseSensitive);
        // The filter is named after the wildcard pattern the caller gave, not the regex it was
        // turned into.
        filter.Name = wildcardPattern;
        return filter;
    }

    #endregion

    /// <summary>
    /// A null device counts as offline instead of throwing.
    /// </summary>
    public static bool IsOnlineDevice(IGeneralDevice device) => device != null && device.IsOnline;

    #region Constructor

    /// <summary>
    /// Construct a filter using the given predicate.
    /// </summary>
    /// <param name="filter">Filter predicate</param>
    public DeviceFilter(Predicate<IGeneralDevice> filter) : this()
    {
        _condition = filter;
    }

    protected override GenericElementFilter<IGeneralDevice> CreateInstance()
    {
        // The returned filter has no name or condition assigned here.
        return new DeviceFilter();
    }

    #endregion

    #region GenericElementFilter interface implementation

    /// <summary>
    /// Calls <see cref="GeneralHierarchyHelper.Devices"/> on the <paramref name="configuration" />
    /// </summary>
    /// <param name="configuration">A network configuration, see <see cref="IGeneralHierarchy" />.</param>
    /// <returns>A collection containing the devices of the given configuration</returns>
    protected override IEnumerable<IGeneralDevice> GetCollection(IGeneralHierarchy configuration)
    {
        return configuration.Devices();
    }

    /// <summary>
    /// Puts to false in the <paramref name="result" /> the item referenced by <paramref name="currentIterationItem" />.
    /// </summary>
    /// <param name="result">The result space for the filter evaluation.</param>
    /// <param name="currentIterationItem">Current view item being evaluated.</param>
    protected override void Filter(ConfigurationFilterResult result, IGeneralDevice currentIterationItem)
    {
        // This marks the device excluded. This filter only ever writes false.
        result[currentIterationItem.Coordinates] = false;
    }

    /// <summary>
    /// Detects if the given object has been filtered.
    /// </summary>
    /// <param name="result">The result space for the filter evaluation.</param>
    /// <param name="currentIterationItem">Current view item being evaluated.</param>
    /// <returns><em>true</em> if the object has been filtered, <em>false</em> otherwise.</returns>
    protected override bool IsFiltered(ConfigurationFilterResult result, IGeneralDevice currentIterationItem)
    {
        // A device with no entry in the result reads as false, so it counts as filtered.
        return !result[currentIterationItem.Coordinates];
    }

    #endregion

    #region Private fields

    private DeviceFilter()
    {
    }

    private DeviceFilter(string name, Predicate<IGeneralDevice> filter) : base(name, filter)
    {
    }

    #endregion
}
