/*
 * Creates a virtual resource type from its type name: "randomAnalog" yields a new
 * LeanVirtualRandomAnalog with default settings, and any other name yields null.
 */
namespace Dalvato.Go.Business.Lean
{
    public class LeanVirtualResourceTypeLibrary
    {
        #region Public Methods

        public LeanVirtualResourceType Deserialize(string typeName, string json)
        {
            switch (typeName)
            {
                case LeanVirtualRandomAnalog.TypeName:
                    return new LeanVirtualRandomAnalog();
            }

            return null;
        }

        #endregion Public Methods
    }
}
