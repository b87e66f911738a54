using Dalvato.Go.Business.Network;
using Dalvato.Go.Constants.Enums;


namespace Dalvato.Go.Business.Data.DataSnapshots
{
    /// <summary>
    /// Rappresenta il valore di una risorsa dopo la fase di acquisizione.
    /// </summary>
    public struct ResourceValueTransition
    {
        #region Constructors

        /// <summary>
        /// Carries the resource with its new status and raw value. No previous value is kept, so
        /// consumers cannot compare old and new through this struct.
        /// </summary>
        internal ResourceValueTransition(IGeneralResource resource, ValueStatus newMetadata, object newValue)
            : this()
        {
            Resource = resource;
            NewMetadata = newMetadata;
            NewValue = newValue;
        }

        #endregion


        #region Public interface

        /// <summary>
        /// Ottiene lo stato della risorsa tra i valori acquisibili da uno strumento.
        /// </summary>
        public ValueStatus NewMetadata { get; }

        /// <summary>
        /// Ottiene il valore della risorsa libero da qualsiasi metadata.
        /// </summary>
        public object NewValue { get; }

        /// <summary>
        /// Ottiene la risorsa associata al <see cref="ResourceValueTransition"/>.
        /// </summary>
        public IGeneralResource Resource { get; }

        #endregion
    }
}
