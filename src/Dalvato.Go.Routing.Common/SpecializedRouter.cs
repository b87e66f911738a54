namespace Dalvato.Go.Routing.Common
{
    /// <summary>
    /// 13/01/11 : specialized version of 'Router' in order to access to a typed configuration.
    /// Might be extended in order to specialize 'Router' even more.
    /// </summary>
    public abstract class SpecializedRouter<T> : Router where T : RouterData
    {
        #region Fields
        /// <summary>
        /// Kept typed so Configuration returns T without a cast.
        /// </summary>
        T _routerData;
        #endregion
        
        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public SpecializedRouter(T routerData)
        {
            _routerData = routerData;
        }
        #endregion

        #region Public properties
        public T Configuration
        {
            get
            {
                return _routerData;
            }
        }
        #endregion
        #region Router
        /// <summary>
        /// The base Router sees the same object as its untyped RouterData.
        /// </summary>
        protected override RouterData RouterData
        {
            get { return _routerData; }
        }
        #endregion
    }

}
