using System;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common;

namespace Dalvato.Go.DataAcquisition.Engine
{
    /// <summary>
    ///     Classe che rappresenta la chiave di accesso alla collezione dei modificatori di accesso alla rete.
    /// </summary>
    public class FieldAccessModifierKey:IEquatable<FieldAccessModifierKey>
    {
        private Nullable<Guid> guid;

        private RoutingProtocol routingProtocol;

        /// <summary>
        ///     Inizializza la chiave, se si rappresenta un protocollo generico bisogna inizializzarla con un guid a null.
        /// </summary>
        public FieldAccessModifierKey(Nullable<Guid> guid, RoutingProtocol protocol)
        {
            this.guid = guid;
            this.routingProtocol = protocol;
        }
        #region ICompasable Members

        public bool Equals(FieldAccessModifierKey other)
        {
            // Keys with different routings never match, even when the guids are equal.
            if (this.routingProtocol != other.routingProtocol)
                return false;
            if (this.guid.HasValue && other.guid.HasValue)
            {
                if (this.guid.Equals(other.guid))
                    return true;
            }
            if (!this.guid.HasValue && !other.guid.HasValue)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only the guid is hashed. Keys that differ only in routing share a bucket and are told
        /// apart by Equals. All generic keys hash to 0.
        /// </summary>
        public override int GetHashCode()
        {
            if (this.guid.HasValue)
                return this.guid.GetHashCode();
            return 0;
        }

        #endregion
    }
}
