/*
 * Settings of the "randomAnalog" virtual resource type: a minimum, a maximum and an increment.
 * TypeName is the key that LeanVirtualResourceTypeLibrary switches on to create it.
 */
namespace Dalvato.Go.Business.Lean
{
    public sealed class LeanVirtualRandomAnalog : LeanVirtualResourceType
    {
        #region Public Fields

        public const string TypeName = "randomAnalog";

        #endregion Public Fields

        #region Public Properties

        public decimal Increment
        {
            get;
            set;
        }

        public decimal Max
        {
            get;
            set;
        }

        public decimal Min
        {
            get;
            set;
        }

        #endregion Public Properties
    }
}
