/*
 * Lists archive data control parameters with the date of the oldest data in the current archive.
 */
using System;
using System.Collections.Generic;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class SettingsArchiveControlDto
    {
        public List<SettingsArchiveParameterDto> DataControl { get; set; }
        public DateTime CurrentArchiveOldestData { get; set; }
    }
}
