/*
 * Reports an estimated data reduction as raw byte and percent numbers, each paired with its
 * display text.
 */
namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class EstimatedReductionResponseDto
    {
        public long Bytes { get; set; }
        public string BytesText { get; set; }
        public long FilledBytes { get; set; }
        public decimal Percent { get; set; }
        public string PercentText { get; set; }
    }
}
