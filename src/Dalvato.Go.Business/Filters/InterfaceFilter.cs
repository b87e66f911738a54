/*
 * Filters network interfaces (IGeneralNetwork items) of a configuration through a predicate, and
 * composes such filters with &, |, ^ and ! by passing them to the base And, Or, Xor and Not
 * helpers together with this type's constant Zero and One filters. The three overrides at the end
 * give the base class what it needs for an evaluation: the items to walk (the configuration's
 * Networks), a way to exclude one by writing false at its coordinates in a
 * ConfigurationFilterResult, and a way to read that mark back.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Business.Network;

namespace Dalvato.Go.Business.Filters;

/// <summary>
/// Filter for <see cref="IGeneralNetwork"/> instances.
/// </summary>
public sealed class InterfaceFilter : GenericElementFilter<IGeneralNetwork>
{
    #region Operator Overloading

    public static InterfaceFilter operator &(InterfaceFilter a, InterfaceFilter b)
    {
        // The "as" cast yields null if the base helper returns a filter of another concrete type.
        return And(a, b, Zero) as InterfaceFilter;
    }

    public static InterfaceFilter operator |(InterfaceFilter a, InterfaceFilter b)
    {
        return Or(a, b, One) as InterfaceFilter;
    }

    public static InterfaceFilter operator ^(InterfaceFilter a, InterfaceFilter b)
    {
        return Xor(a, b, Zero, One) as InterfaceFilter;
    }

    public static InterfaceFilter operator !(InterfaceFilter a)
    {
        return Not(a, Zero, One) as InterfaceFilter;
    }

    #endregion

    #region CONSTS

    /// <summary>
    /// Matches only the interface whose coordinate Id equals the AlgorithmsInterfaceCoordinates
    /// value cast to int.
    /// </summary>
    public static readonly InterfaceFilter Algorithms = new("algorithms", i =>
        i.Coordinates.Id == (int)InterfaceCoordinates.AlgorithmsInterfaceCoordinates);

    public static readonly InterfaceFilter Logical = new("logical", i => !i.IsPhysical);

    #endregion

    #region FIXED

    /// <summary>
    /// One and Zero are properties, so each read builds a new filter instance instead of sharing
    /// one.
    /// </summary>
    public static InterfaceFilter One => new(_ => true) { Name = "ONE" };

    public static InterfaceFilter Zero => new(_ => false) { Name = "ZERO" };

    #endregion

    #region Constructors

    #region Private fields

    private InterfaceFilter()
    {
    }

    private InterfaceFilter(Predicate<IGeneralNetwork> filter) : this()
    {
        _condition = filter;
    }

    private InterfaceFilter(string name, Predicate<IGeneralNetwork> filter) : base(name, filter)
    {
    }

    #endregion

    /// <summary>
    /// Returns a filter with no condition set, so base code can create filters of this concrete
    /// type.
    /// </summary>
    protected override GenericElementFilter<IGeneralNetwork> CreateInstance()
    {
        return new InterfaceFilter();
    }

    #endregion

    #region GenericElementFilter Members

    protected override IEnumerable<IGeneralNetwork> GetCollection(IGeneralHierarchy configuration)
    {
        return configuration.Networks;
    }

    protected override void Filter(ConfigurationFilterResult result, IGeneralNetwork currentIterationItem)
    {
        // The result's setter adds the entry when these coordinates were not seeded, so excluding
        // works for any interface.
        result[currentIterationItem.Coordinates] = false;
    }

    protected override bool IsFiltered(ConfigurationFilterResult result, IGeneralNetwork currentIterationItem)
    {
        // The result's getter returns false for unknown coordinates, so an interface that was
        // never seeded counts as filtered.
        return !result[currentIterationItem.Coordinates];
    }

    #endregion
}
