/*
 * Maps a recipient validation record to its DTO, sending state and type as integers and adding a
 * localized description of the state. The description is looked up by culture code in dictionary
 * constants, one message per state case.
 */
using System.Collections.Generic;
using Dalvato.Go.BusinessObjects.Recipients;
using Dalvato.Go.Backend.Shared.Dto.BusinessObjects.Recipients;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Backend.Api.Mappers.BusinessObjects
{
    public class RecipientValidationDtoMapper : BaseMapper<RecipientValidation, RecipientValidationDto, LocalizedMapperSettings>
    {
        protected override RecipientValidationDto OnMap(RecipientValidation input, RecipientValidationDto initialDto, LocalizedMapperSettings settings, List<MapperSettings> settingsList)
        {
            var dto = new RecipientValidationDto
            {
                State = (int) input.State,
                Type = (int) input.Type,
                Value = input.Value
            };

            // The culture code, not a CultureInfo, is resolved here, because the message constants
            // are indexed by it.
            var culture = settings.GetCultureCode(settingsList);

            switch (input.State)
            {
                case ValidationState.Validated:
                    dto.StateDescription = DictionaryConstants.RecipientsValidationMessageValidated[culture];
                    break;
                case ValidationState.ValidatedThenFailed:
                    dto.StateDescription = DictionaryConstants.RecipientsValidationMessageValidatedThenFailed[culture];
                    break;
                // Any state other than Validated or ValidatedThenFailed is described with the
                // never-validated message.
                default:
                    dto.StateDescription = DictionaryConstants.RecipientsValidationMessageNeverValidated[culture];
                    break;
            }

            return dto;
        }
    }
}
