using System.Collections.Generic;
using Dalvato.Go.BusinessObjects.Ids;

namespace Dalvato.Go.Business.Network
{
    /// <summary>
    /// Class for comparing IExemplar Identifier
    /// If these match exemplars match
    /// </summary>
    public sealed class ResourceExemplarComparer: IEqualityComparer<IGeneralResource>
    {
        #region Constructor
        /// <summary>
        /// The constructor is private, so the only instance is the shared Instance.
        /// </summary>
        private ResourceExemplarComparer()
        {
        }

        #endregion
        
        #region Class methods

        /// <summary>
        /// IExemplar equals function
        /// Comparision is maked by exemplar unique identifier
        /// </summary>
        /// <param name="x">IExemplar obj to compare</param>
        /// <param name="y">IExemplar obj to compare</param>
        public bool Equals(IGeneralResource x, IGeneralResource y)
        {
            // Two nulls are equal, and a null never equals a non-null resource. Otherwise only the
            // ids are compared, never the references.
            return (x == null && y == null) ||
                ((x != null && y != null) && x.Id.Equals(y.Id));
        }

        /// <summary>
        /// Function that calculte hash code for given exemplar
        /// </summary>
        /// <param name="obj">IExemplar to calculate hash code</param>
        public int GetHashCode(IGeneralResource obj)
        {
            // The hash comes from the id, which agrees with Equals. A null argument throws here,
            // even though Equals accepts null.
            return obj.Id.GetHashCode();
        }
        #endregion
        
        #region Class properties

        private static readonly object InstanceSynchronization = new object();
        private static ResourceExemplarComparer _instance;

        /// <summary>
        /// Singleton pattern for exemplar comparer class
        /// </summary>   
        public static ResourceExemplarComparer Instance
        {
            get
            {
                // The lock ensures that threads racing on the first access all receive the same
                // instance.
                lock(InstanceSynchronization)
                {
                    return _instance ??= new ResourceExemplarComparer();
                }
            }
        }
        #endregion
    }
}
