/*
 * Loads an allow/deny configuration from an XML file in the backend folder and answers whether a
 * device model or a command id may be used by alarm-coupled actions. Initialize opens the file.
 * ReadConfigurationFile finds each commandsOnAlarm element, and ReadCommandsOnAlarmSection hands
 * each models or commands child to ReadSetSection. ReadSetSection parses that child's good and bad
 * entries and overwrites the shared static lists only at the child's closing tag. The IsAvailable
 * overloads then read those lists: a null bad list denies everything, an entry in the bad list
 * denies, and a null good list allows the rest.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Dalvato.Go.Business.Commands;
using Dalvato.Go.Business.Network;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Exceptions;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Business.Actions
{
  public sealed partial class AlarmCommandCoupleAction
  {
    public static class WhiteLists
    {
      private const string Bad = "bad";
      private const string CommandsOnAlarmTag = "commandsOnAlarm";

      /// <summary>
      ///   We boldly state that everything written with a leading '*' is a comment.
      /// </summary>
      private const string CommentString = "*";

      private const string ConfigurationFilename = "Dalvato.Go.CommandsOnAlarm.config";
      private const string Good = "good";
      /// <summary>
      /// Null when nothing has been loaded or when bad was ANY/ALL; in both cases IsAvailable
      /// denies every model.
      /// </summary>
      private static List<string> BadModels;
      /// <summary>
      /// Null means no allow restriction (good absent or ANY/ALL); an empty list, from NO/NONE,
      /// allows no model.
      /// </summary>
      private static List<string> GoodModels;
      private static List<ResourceId> BadCommands;
      private static List<ResourceId> GoodCommands;
      /// <summary>
      /// Keywords are compared against the upper-cased element text: ANY/ALL turns a list into
      /// null, while NONE/NO below turns it into an empty set.
      /// </summary>
      private static readonly List<string> Any = new List<String> {"ANY", "ALL"};

      /// <summary>
      ///   Map from List Type to Tag names.
      /// </summary>
      private static readonly Map<ListType?, string> ListTypeTagMap = new Map<ListType?, string>(null, string.Empty,
        ListType.Models, "models".ToUpper(),
        ListType.Commands, "commands".ToUpper()
        );

      private static readonly List<string> No = new List<String> {"NONE", "NO"};

      // Commands are of kind "major_f5#1.0.0.1"; they should refer to Resource.Command
      public static IEnumerable<DeviceCommandDescriptor> AvailableCommands(IGeneralHierarchy hierarchy)
      {
        return hierarchy.Commands.Where(d => IsAvailable(d.Id));
      }

      // Device models' names are of kind "fit_generic_base" (just like old device codes)
      public static IEnumerable<IGeneralDevice> AvailableDevices(IGeneralHierarchy hierarchy)
      {
        // A device qualifies only if its model passes the model lists and it exposes commands; the
        // command lists are not consulted here.
        return hierarchy.LogicalSpace.Devices.Where(d => IsAvailable(d.ModelName) && d.HasCommands);
      }

      /// <summary>
      /// Until this has run and stored a bad list, every IsAvailable call answers false.
      /// </summary>
      public static void Initialize()
      {
        InitializationMonitor.Instance.Append(Dalvato.Go.Constants.I18N.Init.InitializeAlarmCommandCoupleAllowList);
        ReadConfigurationFile(Path.Combine(Paths.BackendFolder, ConfigurationFilename));
      }

      public static bool IsAvailable(string modelName)
      {
        if (BadModels == null)
          return false;
        if (BadModels.Contains(modelName, StringComparer.OrdinalIgnoreCase))
          return false;
        // Example: good NONE stores an empty list, so every model is denied; good ANY stores null,
        // so any model not in bad is allowed. Names are stored upper-cased, hence the
        // case-insensitive comparison.
        return GoodModels == null || GoodModels.Contains(modelName, StringComparer.OrdinalIgnoreCase);
      }

      public static bool IsAvailable(ResourceId commandId)
      {
        if (BadCommands == null)
          return false;
        if (BadCommands.Contains(commandId))
          return false;
        // Same rules as for models, but entries were parsed into ResourceId values and are matched
        // by ResourceId equality.
        return GoodCommands == null || GoodCommands.Contains(commandId);
      }

      // Models <...> or Commands <...>
      private static void ReadCommandsOnAlarmSection(XmlReader reader)
      {
        // ReadSetSection returns right after its section's closing tag, so this loop resumes with
        // the next sibling and stops at the closing commandsOnAlarm tag.
        while (reader.Read())
        {
          var tagName = reader.Name.ToUpper();
          switch (reader.NodeType)
          {
            case XmlNodeType.Element:
              // Start of a section related to a specific element type: either Models or Device Commands
              ListType? listType = ListTypeTagMap[tagName.ToUpper()];
              if (listType.HasValue)
                ReadSetSection(reader, listType.Value);
              break;
            case XmlNodeType.EndElement:
              // End of the <CommandsOnAlarm> section
              if (tagName.Equals(CommandsOnAlarmTag.ToUpper()))
                return;
              break;
          }
        }
      }

      private static void ReadConfigurationFile(string configFileFullPath)
      {
        // A missing file is only traced; the lists stay null and IsAvailable keeps denying
        // everything.
        if (string.IsNullOrEmpty(configFileFullPath) || !File.Exists(configFileFullPath))
        {
          Tracer.Trace(TraceLevel.ERROR, typeof (WhiteLists), "ReadConfigurationFile",
            new object[] {configFileFullPath},
            "Missing configuration file or invalid configuration filename (" + (configFileFullPath ?? "<NULL>") + ").");
          return;
        }

        // Fragment conformance lets the file hold several top-level elements, so commandsOnAlarm
        // need not be the document root.
        var readerSettings = new XmlReaderSettings {
          ConformanceLevel = ConformanceLevel.Fragment,
          IgnoreWhitespace = true,
          IgnoreComments = true
        };
        var reader = XmlReader.Create(configFileFullPath, readerSettings);
        // Any exception while reading ends the read without being reported; lists stored by
        // sections that had already closed keep their values, and the reader is closed either way.
        try
        {
          while (reader.Read())
          {
            if (reader.NodeType == XmlNodeType.Element && reader.Name.ToUpper().Equals(CommandsOnAlarmTag.ToUpper()))
              ReadCommandsOnAlarmSection(reader);
          }
        }
        catch (Exception)
        {
        }
        finally
        {
          reader.Close();
        }
      }

      private static void ReadSetSection(XmlReader reader, ListType set)
      {
        // good starts null (no allow restriction) and bad starts empty (nothing denied), so a
        // section with neither child allows everything.
        Set<string> good = null;
        var bad = new Set<string>();

        // Command ids are split on word separators and model names on line separators, so each
        // model name must sit on its own line.
        char[] separators = set == ListType.Commands ? StringHelper.WordSeparators : StringHelper.LineSeparators;

        while (reader.Read())
        {
          var tagName = reader.Name.ToUpper();
          switch (reader.NodeType)
          {
            case XmlNodeType.Element:
              if (tagName.Equals(Good.ToUpper()))
              {
                reader.Read();

                // Upper-cased so the keywords match in any case; the stored names therefore end up
                // upper-case too.
                var content = reader.Value.Trim().ToUpper();
                if (Any.Contains(content))
                {
                  good = null;
                }
                else if (No.Contains(content))
                {
                  good = Set<string>.Empty;
                }
                else
                {
                  good = new Set<string>(StringHelper.SplitWords(content, separators).Select(n => n.Trim()));
                  // Entries beginning with '*' count as comments and are dropped after splitting,
                  // so a model line such as '*SOME_MODEL' is ignored.
                  good.RemoveAll(n => n.StartsWith(CommentString));
                }
              }
              else if (tagName.Equals(Bad.ToUpper()))
              {
                reader.Read();

                var content = reader.Value.Trim().ToUpper();
                if (Any.Contains(content))
                {
                  // bad ANY/ALL becomes null, which IsAvailable reads as deny-all; this is the
                  // opposite of what a null good list means.
                  bad = null;
                }
                else if (No.Contains(content))
                {
                  bad = Set<string>.Empty;
                }
                else
                {
                  bad = new Set<string>(StringHelper.SplitWords(content, separators).Select(n => n.Trim()));
                  bad.RemoveAll(n => n.StartsWith(CommentString));
                }
              }
              break;

            case XmlNodeType.EndElement:
              // End of the White list Section
              var thisSet = ListTypeTagMap[tagName.ToUpper()];
              // Only the closing tag whose list type equals this section's type stores the results
              // and ends the method.
              if (thisSet != null && thisSet == set)
              {
                switch (thisSet)
                {
                  case ListType.Models:
                    GoodModels = good == null ? null : new List<string>(good);
                    BadModels = bad == null ? null : new List<string>(bad);
                    break;
                  case ListType.Commands:
                    // Good commands may be here specified as RIDs (eg. "fit_ritw_f5#1.0.0.1") so
                    //  here we convert them into a valid ResourceId. Any non-conform string is
                    //  discarded.
                    if (good != null)
                    {
                      GoodCommands = new List<ResourceId>();
                      foreach (var item in good)
                      {
                        ResourceId id;
                        // Strings that do not parse as a ResourceId are dropped, so a good list
                        // containing only unparsable entries becomes an empty list that allows no
                        // command.
                        if (ResourceId.TryParse(item.Trim(), out id))
                          GoodCommands.Add(id);
                      }
                    }
                    else
                    {
                      GoodCommands = null;
                    }

                    // Same for bad commands
                    if (bad != null)
                    {
                      // Unparsable bad entries are dropped in the same way and therefore deny
                      // nothing.
                      BadCommands = new List<ResourceId>();
                      foreach (var item in bad)
                      {
                        ResourceId id;
                        if (ResourceId.TryParse(item.Trim(), out id))
                          BadCommands.Add(id);
                      }
                    }
                    else
                    {
                      BadCommands = null;
                    }
                    break;
                  default:
                    throw new ArgumentOutOfRangeException();
                }

                return;
              }
              break;
          }
        }
      }

      private enum ListType
      {
        Models,
        Commands
      }
    }
  }
}
