/*
 * User kinds numbered from 1 by implicit increment: Detached=1, Local=2, MultiNode=3, Global=4.
 */
namespace Calvanex.Domain.Catalogue.OrmLite
{
    public enum UserType
    {
        Detached = 1,
        Local,
        MultiNode,
        Global
    }
}
