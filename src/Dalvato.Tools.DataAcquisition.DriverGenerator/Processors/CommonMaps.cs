/*
 * Shared arrays of sheet column names that processors use when reading write arguments and write
 * or read conditions.
 */
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
  public class CommonMaps
  {

    /// <summary>
    /// Only slots 2 and 3 name value columns; the other slots are null.
    /// </summary>
    public static string[]  WRITE_ARGUMENTS_PROPERTIES_MAP = new string[]
    {
      null,
      null,
      MessagesDB.COLUMN_2_VALORE,
      MessagesDB.COLUMN_3_VALORE_MODIFICATO,
      null
    };


    public static string[] WRITE_VALUE_CONDITION_COLUMNS = new string[]
    {
      MessagesDB.COLUMN_7_CONDIZIONE_DI_SCRITTURA,
      MessagesDB.COLUMN_6_CONDIZIONE_DI_LETTURA
    };
  }
}
