using Dalvato.Go.Business.Network;

namespace Dalvato.Go.Business.Filters.Orthogonal
{
    /// <summary>
    /// Generalized type for resources. This type makes it possible to group different IGeneralResource on the same type.
    /// </summary>
    public enum GenericResoruceType
    {
        /// <summary>
        /// Zero default value that matches no resource kind.
        /// </summary>
        None = 0,
        /// <summary>
        /// Corresponds to <see cref="AnalogicResource"/>.
        /// </summary>
        Analog = 1,
        /// <summary>
        /// Corresponds to <see cref="DigitalResource"/>.
        /// </summary>
        Digital = 2,
        /// <summary>
        /// Corresponds to <see cref="StatusResource"/>.
        /// </summary>
        Status = 3,
        /// <summary>
        /// Corresponds to <see cref="AlarmResource"/>.
        /// </summary>
        Alarm = 4,
        /// <summary>
        /// Corresponds to <see cref="ParameterResource"/>.
        /// </summary>
        Parameter = 5,
        /// <summary>
        /// Corresponds to <see cref="CommandResource"/>.
        /// </summary>
        Command = 6,
        /// <summary>
        /// Encloses every type of value.
        /// </summary>
        All = 7
    }
}
