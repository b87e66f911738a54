using System;
using System.Web.Http;
using Dalvato.Go.Backend.Api.Filters;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Supervisor;

namespace Dalvato.Go.Backend.Api.Controllers.Computer
{
    /// <summary>
    /// The computer pages' actions: the plant name and the system date and time (Computer/Information_General).
    /// </summary>
    [RoutePrefix("api/computer")]
    public class ComputerController : BaseApiController
    {
        [HttpGet, Route("information-general")]
        [UserPermission]
        [SupervisorStatusOutputFilter]
        [GenericSettingsOutputFilter]
        public IHttpActionResult InformationGeneral()
        {
            return Ok(new Dto<ComputerControllerInformationGeneralResponseDto>(GetInformationGeneral()));
        }

        /// <summary>
        /// Saves the plant name and sets the system time (only where AllowSystemTimeChange lets it; a clock that
        /// cannot be set is left as it is). The plant name the reply's generic settings carry is the saved one.
        /// </summary>
        [HttpPost, Route("information-general")]
        [SupervisorStatusOutputFilter]
        [GenericSettingsOutputFilter]
        [BusinessFunction(6, true)]
        public IHttpActionResult InformationGeneralSet(DtoReq<ComputerControllerInformationGeneralRequestDto> dtoReq)
        {
            var request = dtoReq.Data;
            GenericSettings.PlantName.Value = request.PlantName;
            if (GenericSettings.AllowSystemTimeChange.Value)
                TheSupervisor.SetNewDateTime(new DateTime(request.Year, request.Month, request.Day, request.Hour, request.Minute, 0, DateTimeKind.Local));

            return Ok(new Dto<ComputerControllerInformationGeneralResponseDto>(GetInformationGeneral()));
        }

        private static ComputerControllerInformationGeneralResponseDto GetInformationGeneral()
        {
            return new ComputerControllerInformationGeneralResponseDto
            {
                GenericSettingsAllowSystemTimeChange = GenericSettings.AllowSystemTimeChange.Value,
                ArchiveManagerCurrentInfoOldestDataYear = ArchiveManager.CurrentInfo.OldestData.Year
            };
        }
    }
}
