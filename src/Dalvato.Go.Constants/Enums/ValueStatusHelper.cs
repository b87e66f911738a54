/*
 * Flag test for ValueStatus: true when composite contains every bit of test.
 */
namespace Dalvato.Go.Constants.Enums
{
    public static class ValueStatusHelper
    {
        public static bool Is(this ValueStatus composite, ValueStatus test)
        {
            return (composite & test) == test;
        }
    }
}
