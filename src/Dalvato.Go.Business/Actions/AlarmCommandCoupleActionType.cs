/*
 * Describes the alarm-command-couple action type. A fixed Guid identifies it,
 * AlarmCommandCoupleSettings converts its settings to and from strings, and Create builds an
 * AlarmCommandCoupleAction bound to this type.
 */
using System;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Business.Actions
{
  public class AlarmCommandCoupleActionType
    : BusinessActionType<AlarmCommandCoupleSettings, AlarmContext>
  {
    /// <summary>
    /// Constant returned by Id, the same for every instance of this type.
    /// </summary>
    private static readonly Guid CommandCoupleId = new Guid("92962616-3839-45bf-B991-55A9FBA55A3D");

    internal override AlarmCommandCoupleSettings DeserializeSettings(string serializedSettings)
    {
      return AlarmCommandCoupleSettings.Deserialize(serializedSettings);
    }

    internal override string SerializeSettings(AlarmCommandCoupleSettings settings)
    {
      return AlarmCommandCoupleSettings.Serialize(settings);
    }

    public override EnumeratedActionType ActionType
    {
      get { return EnumeratedActionType.Command; }
    }

    public override Guid Id
    {
      get { return CommandCoupleId; }
    }

    protected override BusinessAction<AlarmCommandCoupleSettings, AlarmContext> Create()
    {
      return new AlarmCommandCoupleAction(this);
    }
  }
}
