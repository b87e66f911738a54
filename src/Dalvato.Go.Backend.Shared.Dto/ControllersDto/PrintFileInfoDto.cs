/*
 * Describes one print file slot: a zero-based slot index, a display text, and the file's length,
 * name and creation time.
 */
using System;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class PrintFileInfoDto
    {
        public int SlotIndexZeroBased { get; set; }
        public string FileInfoToDisplay { get; set; }

        public long Length { get; set; }
        public string Name { get; set; }
        public DateTime CreationTime { get; set; } 
    }
}
