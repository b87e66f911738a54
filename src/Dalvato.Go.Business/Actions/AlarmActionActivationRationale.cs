/*
 * Flags for why an alarm action may activate; IsCanonicallyManaged is true only when all five
 * hold.
 */
namespace Dalvato.Go.Business.Actions
{
    public struct AlarmActionActivationRationale
    {
        public bool IsActionEnabled;
        public bool IsAlarmManagedByCategory;
        public bool IsCategoryEnabled;
        public bool IsEscalationAllowing;
        public bool IsValidPeriod;

        public bool IsCanonicallyManaged =>
            IsAlarmManagedByCategory && IsCategoryEnabled && IsValidPeriod && IsEscalationAllowing && IsActionEnabled;
    }
}
