/*
 * Carries the outcome of a value access; only the decimal constructor sets Value, and it marks the
 * outcome as Ok.
 */
namespace Dalvato.Go.BusinessObjects.Modbus
{
    public class ValueAccessFeedback
    {
        public ValueAccessFeedback(ValueAccessOutcome outcome)
        {
            Outcome = outcome;
        }

        public ValueAccessFeedback(decimal value)
        {
            Value = value;
            Outcome = ValueAccessOutcome.Ok;
        }

        public ValueAccessOutcome Outcome { get; set; }
        public decimal Value { get; set; }
    }
}
