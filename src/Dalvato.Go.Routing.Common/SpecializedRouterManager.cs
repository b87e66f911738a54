/*
 * Links a router manager to one typed router. It decides whether a connection can be handled by
 * comparing the connection medium's compatibility with the router's list of compatibilities. It
 * also disposes the router along with the manager.
 */
using Dalvato.Go.BusinessObjects.Connections;

namespace Dalvato.Go.Routing.Common
{
    /// <summary>
    /// 13/01/14 : SpecializedRouterManager.
    /// </summary>
    public abstract class SpecializedRouterManager<T> : RouterManager where T : Router
    {
        private T _router;

        /// <summary>
        /// Constructor.
        /// </summary>
        public SpecializedRouterManager(T router)
        {
            _router = router;
        }
        /// <summary>
        /// Check whether the Router is compatible with the connection's medium.
        /// </summary>
        public override bool IsCompatible(IConnection connection)
        {
            MediumCompatibility mediumCompatibility = connection.Medium.Compatibility;

            // Returns true on the first match; an empty list makes every connection incompatible.
            foreach(MediumCompatibility compatibility in Router.ConnectionCompatibility)
            {
                if (mediumCompatibility == compatibility)
                    return true;
            }

            return false;
        }

        protected override void SpecializedDispose()
        {
            if(_router != null)
            {
                Router rt = _router;

                // The field is cleared before Dispose, so a repeated call finds null and the
                // router is disposed once.
                _router = null;

                rt.Dispose();
            }
        }

        protected T Router
        {
            get
            {
                // Returns null once SpecializedDispose has run.
                return _router;
            }
        }
    }
}
