/*
 * Bundles a ParameterIdResolver (Primary) with a ParameterCopier (Secondary) in a small immutable
 * struct that hands both back unchanged through read-only properties.
 */
namespace Conversion
{
    /// <summary>
    /// Couples a parameter id resolver with a parameter copier.
    /// </summary>
    internal struct DriverPair
    {
        /// <summary>
        /// Both fields are readonly and assigned only in the constructor, so a pair never changes
        /// once built.
        /// </summary>
        private readonly ParameterIdResolver primary;
        private readonly ParameterCopier secondary;

        public DriverPair(ParameterIdResolver primary, ParameterCopier secondary)
        {
            this.secondary = secondary;
            this.primary = primary;
        }

        public ParameterIdResolver Primary
        {
            get
            {
                return primary;
            }
        }

        public ParameterCopier Secondary
        {
            get
            {
                return secondary;
            }
        }
    }
}
