/*
 * Holds one timestamped alarm value with its own 1-based integer persistence state, and orders
 * statuses by time. The owning AlarmInstance is set internally.
 */
using System;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Interfaces;

namespace Dalvato.Go.Alarms
{
  public sealed class AlarmStatus : IPersisted<int>, IComparable<AlarmStatus>
  {
    private readonly Integer1BasedPersistenceState _persistenceState;

    internal AlarmStatus(AlarmValue value, DateTime timestamp)
    {
      _persistenceState = new Integer1BasedPersistenceState();

      Value = value;
      Timestamp = timestamp;
    }

    public DateTime Timestamp { get; private set; }

    public AlarmValue Value { get; private set; }

    public override string ToString()
    {
      return $"{Timestamp.ToLongTimeString()}: {Value.Internal}/{Value.External}";
    }

    internal AlarmInstance Instance { get; set; }

    /// <summary>
    /// Compares Timestamp only, so two statuses taken at the same moment compare as equal whatever
    /// their values. A null other throws NullReferenceException.
    /// </summary>
    public int CompareTo(AlarmStatus other)
    {
      return Timestamp.CompareTo(other.Timestamp);
    }

    public PersistenceState<int> PersistenceState { get { return _persistenceState; } }
  }
}
