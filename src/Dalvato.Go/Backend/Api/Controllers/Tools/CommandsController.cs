/*
 * Serves the tools commands page. GET builds the page state for an optional list of device ids,
 * and POST runs one hierarchy command on selected devices before returning refreshed page state.
 * Both actions load a level-three grid site from NetworkGridProvider and pass it to
 * GetCommandPageData. That method resolves listed ids to devices in the supervisor's current
 * hierarchy, builds the command filter from them, strips resources from every grid device and maps
 * the grid. POST writes each command result onto the matching device DTO before that mapping.
 */
using Dalvato.Go.Business;
using Dalvato.Go.Backend.Api.Filters;
using Dalvato.Go.Backend.Api.Mappers.Business.Network;
using Dalvato.Go.Backend.Api.Mappers.BusinessObjects.Ids;
using Dalvato.Go.Backend.Api.Mappers.NetworkGrid;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Business.Network;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Business.UserActivityLogging;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Supervisor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Web.Http.ModelBinding;

namespace Dalvato.Go.Backend.Api.Controllers.Tools
{
  /// <summary>
  /// Controller for commands page requests
  /// </summary>
  [RoutePrefix("api/tools-commands")]
  public class CommandsController : BaseApiController
  {
    private readonly NetworkGridSiteDtoMapper _networkGridSiteDtoMapper;
    private readonly CompactDeviceMapper _compactDeviceMapper;

    /// <summary>
    /// Constructor
    /// </summary>
    public CommandsController()
    {
      // Mapper chain nests site, network, device and resource mappers, so the site mapper walks
      // the whole grid in one Map call.
      _networkGridSiteDtoMapper = new NetworkGridSiteDtoMapper(new NetworkGridNetworkDtoMapper(new NetworkGridDeviceDtoMapper(new NetworkGridResourceDtoMapper(new ResourceCoordinatesMapper()), new DeviceCoordinatesMapper())));

      _compactDeviceMapper = new CompactDeviceMapper(new DeviceIdMapper(), new DeviceCoordinatesMapper(), new CompactResourceMapper(new ResourceCoordinatesMapper()));
    }

    /// <summary>
    /// Returns the command list page initial state
    /// </summary>
    [HttpGet, Route("")]
    [SupervisorStatusOutputFilter, GenericSettingsOutputFilter, UserPermission(UserPermissionFrames.COMMANDS)]
    public IHttpActionResult Commands([ModelBinder(typeof(CommaDelimitedArrayModelBinder))] string[] list)
    {
      var networkGridSiteDto = NetworkGridProvider.GetSite(Culture, true, GridLevel.Three);

      // When list is null or empty, no devices are resolved and the filter is built from empty
      // lists.
      var response = GetCommandPageData(networkGridSiteDto, list);

      return Ok(new Dto<CommandsDto>(response));
    }

    /// <summary>
    /// Executes a command over devices and resources
    /// </summary>
    /// <param name="request">Command and device ids that will be target for command execution</param>
    [HttpPost, Route("")]
    [SupervisorStatusOutputFilter, GenericSettingsOutputFilter, UserPermission(UserPermissionFrames.COMMANDS)]
    public IHttpActionResult Commands(DtoReq<CommandExecutionRequestDto> request)
    {
      var networkGridSiteDto = NetworkGridProvider.GetSite(Culture, true, GridLevel.Three);

      var hierarchy = TheSupervisor.Instance.GetCurrentHierarchy();

      // The command is matched by comparing each hierarchy command id's string form with the
      // requested CommandId. No match leads to the error branch, but the grid is still returned.
      var selectedCommand = hierarchy.Commands.FirstOrDefault(d => d.Id.ToString() == request.Data.CommandId);

      string errorMessage = null;

      if (selectedCommand != null)
      {
        foreach (var networkDto in networkGridSiteDto.Networks)
        {
          foreach (var deviceDTO in networkDto.Devices)
          {
            // Only devices present both in the grid and in the request are targeted. Requested ids
            // absent from the grid are ignored.
            if (request.Data.DeviceIds.Contains(deviceDTO.Id))
            {
              // The DTO id is converted to coordinates to find the device in the logical space.
              // GetCommandInstance can return null when the device has no instance of this
              // command.
              var commandInstance = TheSupervisor.Instance.GetCurrentHierarchy().LogicalSpace[NetworkGridProvider.ConvertToDeviceCoordinates(deviceDTO.Id)]
                .GetCommandInstance(selectedCommand);

              // Devices with no instance, or whose instance cannot execute, are skipped without
              // setting an error.
              if (commandInstance != null && commandInstance.CanExecute)
              {
                deviceDTO.CommandResult = commandInstance.Execute(GenericSettings.CommandExecutionTimeout);
                // Doubled braces in the format string produce literal braces around arguments 0,
                // 2, 4 and 6.
                UserAction.Instance.Trace(BusinessUser, UserActivityLoggingType.ExecuteCommand, "{{{0}}} {1} {{{2}}} {3} {{{4}}} {5} {{{6}}} {7}",
                  new CommandsInfo(commandInstance.Description.ToString(), deviceDTO.CalculatedName, deviceDTO.LogicalName, deviceDTO.CommandResult.Value));
              }
            }
          }
        }
      }
      else
      {
        errorMessage = Translate(DictionaryConstants.AN_ERROR_HAS_OCCURRED);
      }

      // Passing null skips the filter branch, so the results set above are not reset and stay on
      // the DTOs that get mapped.
      var response = new Dto<CommandsDto>(GetCommandPageData(networkGridSiteDto, null));

      // Only an unknown command sets the error. Partial or skipped executions still return a plain
      // success.
      if (!string.IsNullOrEmpty(errorMessage))
      {
        response.IsError = true;
        response.Message = errorMessage;
      }

      return Ok(response);
    }

    /// <summary>
    /// Get initial commands info
    /// </summary>
    private CommandsDto GetCommandPageData(NetworkGridSiteDTO networkGridSiteDto, string[] deviceIdListForCommandFiltering)
    {
      var compactDtoList = new List<CompactDeviceDto>();
      var devices = new List<Business.Network.IGeneralDevice>();

      if (deviceIdListForCommandFiltering != null && deviceIdListForCommandFiltering.Length > 0)
      {
        foreach (var networkDto in networkGridSiteDto.Networks)
        {
          foreach (var deviceDTO in networkDto.Devices)
          {
            if (deviceIdListForCommandFiltering.Contains(deviceDTO.Id))
            {
              // Clears any earlier result on filtered devices so stale results are not shown on
              // the GET page.
              deviceDTO.CommandResult = null;
              var device = TheSupervisor.Instance.GetCurrentHierarchy().LogicalSpace[NetworkGridProvider.ConvertToDeviceCoordinates(deviceDTO.Id)];
              devices.Add(device);

              var compactDevice = _compactDeviceMapper.Map(device, MapperSettings);
              compactDtoList.Add(compactDevice);
            }
          }
        }
      }

      // Still called when no devices were resolved, in which case it receives empty lists.
      var networkFilterCommandDto = ToolsControllerHelpers.GetNetworkFilterCommandDto(compactDtoList, devices, Culture);

      foreach (var networkDto in networkGridSiteDto.Networks)
      {
        foreach (var deviceDTO in networkDto.Devices)
        {
          // Runs on every device, not just filtered ones, and mutates the passed-in site before
          // mapping. The null-conditional skips devices whose Resources is null.
          deviceDTO.Resources?.Clear();
        }
      }

      var networkGridDto = _networkGridSiteDtoMapper.Map(networkGridSiteDto, MapperSettings);

      return new CommandsDto
      {
        NetworkFilterCommands = networkFilterCommandDto,
        Site = networkGridDto
      };
    }
  }
}
