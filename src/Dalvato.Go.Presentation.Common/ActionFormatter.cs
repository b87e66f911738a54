/*
 * Turns an action's serialized settings into display text, either as a long labelled description
 * or as a short form that also reports how many lines it spans. The overloads taking an
 * AbstractBusinessAction serialize its settings and pass its action type on to the string-based
 * methods, which switch on that type. Twin settings become up to three IP/port pairs plus an SMS
 * number. Command settings become a device name with its active and inactive commands, the device
 * being looked up in the supervisor's current hierarchy. Relay yields an empty string with a
 * warning trace, and any other type returns its raw settings string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Dalvato.Go.Business.Actions;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Constants;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Presentation.Common
{
   //  ---------------------------------------------------------------------------
   /// <summary>
   /// Provides support to format an AbstractBusinessAction.
   /// </summary>
   public static class ActionFormatter
   {
      //  ------------------------------------------------------------------------
      public static string Long(AbstractBusinessAction action, string separator, CultureInfo culture)
      {
         return Long(action.SerializeSettings(), action.Type.ActionType, separator, culture);
      }

      //  ------------------------------------------------------------------------
      public static string Short(AbstractBusinessAction action, string separator, CultureInfo culture, out int lines)
      {
         return Short(action.SerializeSettings(), action.Type.ActionType, separator, culture, out lines);
      }

      //  ------------------------------------------------------------------------
      public static string Short(string actionSettings, EnumeratedActionType type, string separator, CultureInfo culture, out int lines)
      {
         // A null separator falls back to a single space, so the Twin and Command joins still have
         // something to put between parts.
         if (separator == null)
         {
            separator = " ";
         }

         // Default line count for every branch; only the Twin and Command branches overwrite it.
         lines = 1;
         // Placeholder built in the requested culture, returned whenever the settings cannot be
         // deserialized for Twin or Command.
         string INVALID_OR_MISSING_SETTINGS = "<" + DictionaryConstants.INVALID_OR_MISSING_SETTINGS[culture] + ">";
         switch (type)
         {
            case EnumeratedActionType.Twin:
               {
                  TwinAddress address = TwinAddress.Deserialize(actionSettings);
                  // A deserialized value equal to TwinAddress.Empty is reported with the
                  // placeholder instead of being formatted.
                  if (address == TwinAddress.Empty) return INVALID_OR_MISSING_SETTINGS;

                  List<string> addresses = new List<string>
                  {
                     GetIpPortCouple("", address.Address1, address.Port1),
                     GetIpPortCouple("", address.Address2, address.Port2),
                     GetIpPortCouple("", address.Address3, address.Port3),
                     address.Sms ?? string.Empty
                  };

                  // Pairs rejected by GetIpPortCouple and an absent SMS are empty strings at this
                  // point, so only configured destinations remain; for example, with only pair 1
                  // and the SMS set, two entries are left.
                  addresses.RemoveAll(string.IsNullOrEmpty);

                  string result = StringHelper.Listing(addresses, separator);

                  // The line count equals the number of remaining destinations, so it is 0 when
                  // nothing is configured.
                  lines = addresses.Count;


                  return result;
               }
            case EnumeratedActionType.Relay:
               Tracer.Trace(TraceLevel.Warning, "Format of a Relay action has been requested (it's Compact legacy).");
               return string.Empty;
            case EnumeratedActionType.Command:
               {
                  AlarmCommandCoupleSettings couple = AlarmCommandCoupleSettings.Deserialize(actionSettings);
                  if (couple == null) return INVALID_OR_MISSING_SETTINGS;
                  // The device is looked up by the couple's coordinates; when that returns null,
                  // the text falls back to the coordinates' ToString.
                  IGeneralDevice device = TheSupervisor.Instance.GetCurrentHierarchy()[couple.Coordinates];
                  // Three lines: the device, then the active command followed by the translated
                  // "and", then the inactive command.
                  lines = 3;
                  // Layout is device, separator, active command, space, "and", separator, inactive
                  // command; the separator is argument {4}.
                  return string.Format(@"{0}{4}{1} {2}{4}{3}", (device != null) ? DeviceFormatter.Name(device, NamingPriority.LongName) : couple.Coordinates.ToString(), CommandFormatter.GetCommandDescription(culture, couple.CommandIdOnActive), DictionaryConstants.AND[culture], CommandFormatter.GetCommandDescription(culture, couple.CommandIdOnInactive), separator);
               }
            default:
               return actionSettings;
         }
      }
      //  ------------------------------------------------------------------------
      private static string GetIpPortCouple(string prefix, string address, string port)
      {
         if (string.IsNullOrEmpty(address) || address == "0.0.0.0" || string.IsNullOrEmpty(port) || port == "0")
         {
            return string.Empty;
         }

         return prefix + address + ":" + port;
      }
      //  ------------------------------------------------------------------------
      private static string GetTwinAddress(string separator, CultureInfo culture, TwinAddress address)
      {
         // The first pair is labelled with the translated IP address text. The second and third
         // pairs use a dictionary text from module 1 followed by " 1" and " 2".
         string ipAddress = DictionaryConstants.IP_ADDRESS.Translate(culture);
         string twinDestination = DictionaryFacade.WithModuleAndKey(culture.Name, 1, 30105);

         string ipAddress1 = GetIpPortCouple(ipAddress + ": ", address.Address1, address.Port1);
         string ipAddress2 = GetIpPortCouple(twinDestination + " 1: ", address.Address2, address.Port2);
         string ipAddress3 = GetIpPortCouple(twinDestination + " 2: ", address.Address3, address.Port3);

         string sms = (string.IsNullOrEmpty(address.Sms)) ? string.Empty : DictionaryConstants.SMS.Translate(culture) + ": " + address.Sms;

         // Each non-empty part is appended, with a separator only when text is already present, so
         // there is no leading or doubled separator. With only pair 2 and the SMS set, the result
         // is "<label> 1: a:p" + separator + "SMS: n".
         string result = "";
         result += (ipAddress1 != "" ? ((result != "") ? separator : "") + ipAddress1 : "");
         result += (ipAddress2 != "" ? ((result != "") ? separator : "") + ipAddress2 : "");
         result += (ipAddress3 != "" ? ((result != "") ? separator : "") + ipAddress3 : "");
         result += (sms != "" ? ((result != "") ? separator : "") + sms : "");

         return result;
      }
      //  ------------------------------------------------------------------------
      private static string Long(string actionSettings, EnumeratedActionType type, string separator, CultureInfo culture)
      {
         if (separator == null) separator = " ";
         // Same placeholder as the short form, obtained through Translate.
         string INVALID_OR_MISSING_SETTINGS = "<" + DictionaryConstants.INVALID_OR_MISSING_SETTINGS.Translate(culture) + ">";
         switch (type)
         {
            case EnumeratedActionType.SmsViaModem:
               // SMS, phone and email actions print a translated label, a colon and the raw
               // settings string as it is stored.
               return string.Format(@"{0}: {1}", DictionaryConstants.SMS.Translate(culture), actionSettings);
            case EnumeratedActionType.PhoneCall:
               return string.Format(@"{0}: {1}", DictionaryConstants.PHONE.Translate(culture), actionSettings);
            case EnumeratedActionType.Email:
               return string.Format(@"{0}: {1}", DictionaryConstants.EMAIL_ADDRESS.Translate(culture), actionSettings);
            case EnumeratedActionType.Twin:
               {
                  TwinAddress address = TwinAddress.Deserialize(actionSettings);
                  if (address == TwinAddress.Empty) return INVALID_OR_MISSING_SETTINGS;

                  return GetTwinAddress(separator, culture, address);
               }
            case EnumeratedActionType.Relay:
               Tracer.Trace(TraceLevel.Warning, "Format of a Relay action has been requested (it's Compact legacy).");
               return string.Empty;
            case EnumeratedActionType.Command:
               {
                  AlarmCommandCoupleSettings couple = AlarmCommandCoupleSettings.Deserialize(actionSettings);
                  if (couple == null) return INVALID_OR_MISSING_SETTINGS;
                  IGeneralDevice device = TheSupervisor.Instance.GetCurrentHierarchy()[couple.Coordinates];
                  // Unlike the short form, this uses the long alias before the long name and keeps
                  // everything on one line, with a colon after the device.
                  return string.Format(@"{0}: {1} {2} {3}", (device != null) ? DeviceFormatter.Name(device, NamingPriority.LongAliasThenLongName) : couple.Coordinates.ToString(),
                    CommandFormatter.GetCommandDescription(culture, couple.CommandIdOnActive),
                     DictionaryConstants.AND[culture],
                     CommandFormatter.GetCommandDescription(culture, couple.CommandIdOnInactive));
               }
            default:
               return actionSettings;
         }
      }
   }
}
