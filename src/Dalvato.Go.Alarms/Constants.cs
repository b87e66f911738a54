using System.Collections.Generic;
using Dalvato.Go.BusinessObjects;

namespace Dalvato.Go.Alarms
{
  public static class Constants
  {
    /// <summary>
    /// Separator between interface, device and alarm keys. A dot inside an interface or device key
    /// shifts every split below.
    /// </summary>
    private const char CompositionChar = '.';

    internal static readonly List<ResourceExternalState> OfflineStates;

    /// <summary>
    /// Metodo di utilità per trasformare una tripletta di chiave in una chiave per allarme.
    /// </summary>
    /// <param name="interfaceKey">Chiave di interfaccia.</param>
    /// <param name="deviceKey">Chiave di device.</param>
    /// <param name="alarmKey">Chiave di allarme.</param>
    public static string BuildAlarmCoordinates(string interfaceKey, string deviceKey, string alarmKey)
    {
      // Example: ("IF1", "DEV7", "A3") gives "IF1.DEV7.A3".
      return interfaceKey + CompositionChar + deviceKey + CompositionChar + alarmKey;
    }

    /// <summary>
    /// Metodo di utilità per trasformare una coppia di chiavi in una chiave per device.
    /// </summary>
    /// <param name="interfaceKey">Chiave di interfaccia.</param>
    /// <param name="deviceKey">Chiave di device.</param>
    public static string BuildDeviceCoordinates(string interfaceKey, string deviceKey)
    {
      return interfaceKey + CompositionChar + deviceKey;
    }

    /// <summary>
    /// Metodo di utilità per trasformare una chiave di allarme in tripletta dei chiavi componenti.
    /// </summary>
    /// <param name="coordinates">Chiave dell'allarme da convertire.</param>
    /// <param name="interfaceKey">Chiave di interfaccia.</param>
    /// <param name="deviceKey">Chiave di device.</param>
    /// <param name="alarmKey">Chiave di allarme.</param>
    public static void SplitAlarmCoordinates(string coordinates, out string interfaceKey, out string deviceKey, out string alarmKey)
    {
      // Facile: cercati gli indici in parte e poi splitta.
      var index1 = coordinates.IndexOf(CompositionChar);
      // The second search starts after the first separator. Everything after the second one, dots
      // included, goes to alarmKey: "IF1.DEV7.A.3" gives "IF1", "DEV7", "A.3".
      var index2 = coordinates.IndexOf(CompositionChar, index1 + 1);

      interfaceKey = coordinates.Substring(0, index1);
      deviceKey = coordinates.Substring(index1 + 1, index2 - index1 - 1);
      alarmKey = coordinates.Substring(index2 + 1);
    }

    /// <summary>
    /// Metodo di utilità per trasformare una chiave di allarme in chiave di device.
    /// </summary>
    /// <param name="alarmCoordinates">Chiave dell'allarme da convertire.</param>
    internal static string DeviceCoordinates(string alarmCoordinates)
    {
      // Keeps only the first two segments: "IF1.DEV7.A3" gives "IF1.DEV7". The input needs at
      // least one separator.
      var split = alarmCoordinates.Split(CompositionChar);

      return split[0] + CompositionChar + split[1];
    }
  }
}
