using Dalvato.Go.Business.Data.ParameterValues;

namespace Dalvato.Go.Business.Parameters
{
    /// <summary>
    /// Generic signature for methods used to evalute that a data value belongs to a validity region defined by two
    /// other limit data values.
    /// </summary>
    /// <typeparam name="T">Type of the value to be checked:</typeparam>
    /// <typeparam name="L">Type of the minimum and maximum values. Generally parameters.</typeparam>
    /// <param name="valueToCheck">The value to be checked.</param>
    /// <param name="minimum">The lower limit.</param>
    /// <param name="maximum">The upper limit.</param>
    public delegate bool LimitChecker<T, L>(DataValue<T> valueToCheck, DataValue<L> minimum, DataValue<L> maximum);

}
