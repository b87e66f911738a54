/*
 * Declares a delegate mapping a character to a nullable unsigned integer.
 */
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Common.Helpers
{
	delegate uint? DigitValueFunction(char test);
}
