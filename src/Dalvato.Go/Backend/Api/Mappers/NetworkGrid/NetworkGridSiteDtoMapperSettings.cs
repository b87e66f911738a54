/*
 * Localized mapper settings that also carry a set of alarm internal states.
 */
using Dalvato.Go.BusinessObjects;

namespace Dalvato.Go.Backend.Api.Mappers.NetworkGrid
{
    public class NetworkGridSiteDtoMapperSettings : LocalizedMapperSettings
    {
        public AlarmInternalState[] ValidAlarmStates { get; internal set; }
    }
}
