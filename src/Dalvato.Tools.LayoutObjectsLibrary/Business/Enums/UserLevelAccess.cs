/*
 * Five user access levels; One is stored as 0 and Five as 4.
 */
namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Enums
{
    public enum UserLevelAccess
    {
        One = 0,
        Two = 1,
        Three = 2,
        Four = 3,
        Five = 4
    }
}
