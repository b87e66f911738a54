/*
 * Units of a time span, ordered from years down to milliseconds.
 */
namespace Dalvato.Go.BusinessObjects
{
	public enum TimeSpanElement
	{
		Years,
		Months,
		Days,
		Hours,
		Minutes,
		Seconds,
		Milliseconds
	}

}
