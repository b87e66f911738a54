/*
 * Maps a dictionary Language to a LanguageDto, copying its id and name and deriving the culture
 * code from the id through DictionaryFacade.
 */
using System.Collections.Generic;

using Dalvato.Go.Backend.Shared.Dto.Dictionary;
using Dalvato.Go.Dictionary;

namespace Dalvato.Go.Backend.Api.Mappers.Dictionary
{
    public class LanguageMapper : BaseMapper<Language, LanguageDto, LanguageMapperSettings>
    {
        /// <summary>
        /// The incoming initialDto, settings and settingsList are not used; a fresh DTO is built on
        /// each call.
        /// </summary>
        protected override LanguageDto OnMap(Language input, LanguageDto initialDto, LanguageMapperSettings settings, List<MapperSettings> settingsList)
        {
            LanguageDto result = new LanguageDto
            {
                LanguageId = input.LanguageId,
                CultureCode = DictionaryFacade.GetCultureCodeFromLanguageID(input.LanguageId),
                Name = input.Name
            };
            return result;
        }
    }

    public class LanguageMapperSettings : LocalizedMapperSettings
    {
    }
}
