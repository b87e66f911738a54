using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.Business.Actions;
using Dalvato.Go.Business.Actions;
using Dalvato.Go.BusinessObjects;

namespace Dalvato.Go.Backend.Api.Mappers.Business.Actions
{
    /// <summary>
    /// Maps an alarm category's business action to its view: the recipient fields from the action's
    /// serialized settings, as the alarm actions page reads them per action type.
    /// </summary>
    public class BusinessActionDtoMapper : BaseMapper<AbstractBusinessAction, SendingActionDto, MapperSettings>
    {
        protected override SendingActionDto OnMap(AbstractBusinessAction action, SendingActionDto initialDto, MapperSettings settings, List<MapperSettings> settingsList)
        {
            EnumeratedActionType type = BusinessActionTypes.Instance.GetById(action.Type.Id);
            var dto = new SendingActionDto
            {
                Id = action.PersistenceState.Id,
                Name = action.Name,
                ActionType = (int)type,
                IsEnabled = action.IsEnabled,
                TypeId = action.Type.Id,
                Description = action.Description
            };

            switch (type)
            {
                case EnumeratedActionType.SmsViaModem:
                case EnumeratedActionType.PhoneCall:
                    dto.PhoneNumber = action.SerializeSettings();
                    break;
                case EnumeratedActionType.Email:
                    dto.Email = action.SerializeSettings();
                    break;
                case EnumeratedActionType.Twin:
                    var address = TwinAddress.Deserialize(action.SerializeSettings());
                    dto.Address1 = address.Address1;
                    dto.Port1 = address.Port1;
                    dto.Address2 = address.Address2;
                    dto.Port2 = address.Port2;
                    dto.Address3 = address.Address3;
                    dto.Port3 = address.Port3;
                    dto.TwinSms = address.Sms;
                    break;
                case EnumeratedActionType.Command:
                    AlarmCommandCoupleSettings couple = AlarmCommandCoupleSettings.Deserialize(action.SerializeSettings());
                    if (couple != null)
                    {
                        dto.DeviceCoordinates = couple.Coordinates != null ? couple.Coordinates.ToString() : "";
                        dto.CommandIdOnActive = couple.CommandIdOnActive != null ? couple.CommandIdOnActive.ToString() : "";
                        dto.CommandIdOnInactive = couple.CommandIdOnInactive != null ? couple.CommandIdOnInactive.ToString() : "";
                        dto.ArgsOnActive = couple.CommandOnActiveArguments;
                        dto.ArgsOnInactive = couple.CommandOnInactiveArguments;
                    }
                    break;
            }

            return dto;
        }
    }
}
