/*
 * Builds the data for a filter popup: interface ids and names from the scheduled actions, and
 * culture codes and names from the known languages, returned together in one DTO.
 */
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Api.Filters;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Dictionary;
using System.Linq;

namespace Dalvato.Go.Backend.Api.Controllers
{
    public class SubsidiaryFilterHelper
    {
        internal static SubsidiaryAndAdaptiveFilterPopupDto GetDto()
        {
            // Each interface's Coordinates value is cast to int to serve as its id.
            var interfacesIdNameList = ScheduledActions.GetInterfaces().Select(x => new IdNameDto<int, string>((int)x.Coordinates, x.Name))
                .ToList();

            var cultureCodesNameList = Languages.Instance.Items.Select(l => new IdNameDto<string, string>(DictionaryFacade.GetCultureCodeFromLanguageID(l.LanguageId), l.Name))
                .ToList();



            return new SubsidiaryAndAdaptiveFilterPopupDto()
            {
                CultureCodeAndNameList = cultureCodesNameList,
                InterfaceIdAndNameList = interfacesIdNameList,
            };
        }


    }
}
