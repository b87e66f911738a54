/*
 * Holds one device's coordinates plus an on-active and an on-inactive command id, each with its
 * argument strings, and converts them to and from a single string. Serialize writes the active id
 * and its arguments joined by '|', then '#', the inactive part, another '#', and the coordinates.
 * Deserialize cleaves the string on '#' into three fields and splits each command field on '|'. It
 * rejects the result unless the coordinates and both ids are present. Setting an id or the
 * coordinates raises PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Business.Actions
{
  public sealed class AlarmCommandCoupleSettings : INotifyPropertyChanged, IConcurring<AlarmCommandCoupleSettings>
  {
    private const char CommandSeparatorChar = '#';
    private const char SeparatorChar = '|';
    /// <summary>
    /// What Serialize writes for null settings; Deserialize maps it back to null.
    /// </summary>
    private static readonly string NullSerializedSettings = "##";
    private ResourceId _commandIdOnActive;
    private ResourceId _commandIdOnInactive;
    private List<string> _commandOnActiveArguments;
    private List<string> _commandOnInactiveArguments;
    private DeviceCoordinates _coordinates;

    public static AlarmCommandCoupleSettings Deserialize(string serializedSettings)
    {
      if (string.IsNullOrEmpty(serializedSettings) || serializedSettings.Equals(NullSerializedSettings))
        return null;

      try
      {
        var serializedFields = StringHelper.Cleave(serializedSettings, CommandSeparatorChar, 3);
        // Arguments trims the pieces and drops empty ones; the first piece is the command id and
        // the rest are its arguments.
        var args1 = Arguments(serializedFields[0]).ToArray();
        var args2 = Arguments(serializedFields[1]).ToArray();
        var serializedCoordinates = serializedFields[2];

        var actionSettings = new AlarmCommandCoupleSettings();
        if (args1.Length != 0)
        {
          actionSettings.CommandIdOnActive = ResourceId.Parse(args1[0]);
          for (int i = 1; i < args1.Length; i++)
            actionSettings.CommandOnActiveArguments.Add(args1[i]);
        }
        
        if(args2.Length != 0)
        {
          actionSettings.CommandIdOnInactive = ResourceId.Parse(args2[0]);
          for (int i = 1; i < args2.Length; i++)
            actionSettings.CommandOnInactiveArguments.Add(args2[i]);
        }
        actionSettings.Coordinates = DeviceCoordinates.Parse(serializedCoordinates);

        // An empty command field leaves its id null, so such settings are rejected here; parse
        // errors throw and are caught below, which also yields null.
        if (actionSettings.Coordinates == null || 
          actionSettings.CommandIdOnActive == null || 
          actionSettings.CommandIdOnInactive == null)
        {
          Tracer.Trace(TraceLevel.ERROR, "An error has occurred deserializing '" + serializedSettings + "'");
          return null;
        }
        else
          return actionSettings;
      }
      catch (Exception ex)
      {
        Tracer.Trace(TraceLevel.ERROR, "An error has occurred deserializing '" + serializedSettings + "'", ex);
        return null;
      }
    }

    public static string Serialize(AlarmCommandCoupleSettings settings)
    {
      if (settings == null)
        return NullSerializedSettings;

      // Example: active id P with arguments a and b, inactive id Q without arguments, and
      // coordinates C give P|a|b#Q#C.
      var output = new StringBuilder();

      output.Append(settings.CommandIdOnActive);
      foreach (var arg in settings.CommandOnActiveArguments)
      {
        output.Append(SeparatorChar);
        output.Append(arg);
      }

      output.Append(CommandSeparatorChar);

      output.Append(settings.CommandIdOnInactive);
      foreach (var arg in settings.CommandOnInactiveArguments)
      {
        output.Append(SeparatorChar);
        output.Append(arg);
      }

      output.Append(CommandSeparatorChar);

      // Null coordinates leave the third field empty, and Deserialize then returns null for that
      // string.
      if (settings.Coordinates != null)
      {
        output.Append(settings.Coordinates);
      }

      return output.ToString();
    }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Two settings concord when their coordinates compare equal with == and any command id of one
    /// equals either command id of the other, whatever its role.
    /// </summary>
    public bool ConcordsWith(AlarmCommandCoupleSettings other)
    {
      if (Coordinates != other.Coordinates)
        return false;

      if (CommandIdOnActive == other.CommandIdOnActive || CommandIdOnActive == other.CommandIdOnInactive)
        return true;

      if (CommandIdOnInactive == other.CommandIdOnActive || CommandIdOnInactive == other.CommandIdOnInactive)
        return true;
      
      return false;
    }

    public override string ToString()
    {
      var activeArguments = StringHelper.Listing(CommandOnActiveArguments);
      var inactiveArguments = StringHelper.Listing(CommandOnInactiveArguments);

      // Shows the coordinates, then each command id followed by its argument listing.
      return string.Format("{0} => {1}({2}) {3}({4})", Coordinates, CommandIdOnActive, activeArguments, CommandIdOnInactive, inactiveArguments);
    }

    public ResourceId CommandIdOnActive
    {
      get
      {
        return _commandIdOnActive;
      }
      set
      {
        _commandIdOnActive = value;
        OnChanged("CommandIdOnActive");
      }
    }

    public ResourceId CommandIdOnInactive
    {
      get
      {
        return _commandIdOnInactive;
      }
      set
      {
        _commandIdOnInactive = value;
        OnChanged("CommandIdOnInactive");
      }
    }

    public List<string> CommandOnActiveArguments
    {
      get
      {
        // Created on first read, so callers such as Deserialize can add arguments without a null
        // check.
        return _commandOnActiveArguments ??
               (_commandOnActiveArguments = new List<string>());
      }
      set
      {
        _commandOnActiveArguments = value;
      }
    }

    public List<string> CommandOnInactiveArguments
    {
      get
      {
        return _commandOnInactiveArguments ??
          (_commandOnInactiveArguments = new List<string>());
      }
      set
      {
        _commandOnInactiveArguments = value;

      }
    }

    public DeviceCoordinates Coordinates
    {
      get { return _coordinates; }

      set
      {
        _coordinates = value;

        OnChanged("Coordinates");
      }
    }

    /// <summary>
    /// The same three conditions Deserialize requires before it returns settings.
    /// </summary>
    public bool IsValid
    {
      get { return (Coordinates != null) && (CommandIdOnActive != null) && (CommandIdOnInactive != null); }
    }

    private static IEnumerable<string> Arguments(string serializedArguments)
    {
      // Example: " a | |b" yields a and b.
      return serializedArguments.Split(SeparatorChar)
        .Select(a => a.Trim())
        .Where(a => !string.IsNullOrEmpty(a));
    }

    private void OnChanged(string propertyName)
    {
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
