using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.BusinessObjects;
using Dalvato.Go.BusinessObjects;

namespace Dalvato.Go.Backend.Api.Mappers.BusinessObjects
{
    /// <summary>
    /// Maps the result of an action to its DTO, with the message translated for the request's culture.
    /// </summary>
    public class ActionResultMapper : BaseMapper<ActionResult, ActionResultDto, LocalizedMapperSettings>
    {
        protected override ActionResultDto OnMap(ActionResult input, ActionResultDto initialDto, LocalizedMapperSettings settings, List<MapperSettings> settingsList)
        {
            initialDto.Type = (int)input.Type;
            initialDto.IsSuccessful = input.IsSuccessful;
            initialDto.Message = input.GetMessage(settings.GetCulture(settingsList));
            return initialDto;
        }
    }
}
