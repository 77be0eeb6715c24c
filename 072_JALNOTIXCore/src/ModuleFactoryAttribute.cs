/*
 * Lets a module assembly name its own ModuleFactory subclass. The factory is built when the
 * attribute is instantiated, and a null or non-ModuleFactory type leaves Factory null.
 */
using System;

namespace JALNOTIX.Core
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class ModuleFactoryAttribute : Attribute
    {
        public ModuleFactory Factory { get; private set; }

        public ModuleFactoryAttribute(Type factoryType)
        {
            if (factoryType != null && typeof(ModuleFactory).IsAssignableFrom(factoryType))
            {
                Factory = (ModuleFactory)Activator.CreateInstance(factoryType);
            }
        }
    }
}
