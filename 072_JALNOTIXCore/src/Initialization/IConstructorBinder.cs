/*
 * Decides whether a constructor parameter can be bound.
 */
using System.Reflection;

namespace JALNOTIX.Core.Initialization
{
    public interface IConstructorBinder
    {
        bool CanBind(ConstructorInfo ctorInfo, ParameterInfo paramInfo);
    }
}
