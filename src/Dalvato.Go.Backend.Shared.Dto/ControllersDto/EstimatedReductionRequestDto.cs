namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    /// <summary>
    /// Used to invoque data manage estimated size
    /// </summary>
    public class EstimatedReductionRequestDto
    {
        /// <summary>
        /// Day, Month and Year are separate ints, so they are not checked here as forming a valid
        /// date.
        /// </summary>
        public int Day { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
    }
}
