using System;

namespace JALNOTIX.Core
{
    /// <summary>
    /// Names an assembly that a module assembly references and that is installed under the
    /// platform's assembly cache (PlatformPaths.EAC); it is loaded together with the module.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class EncryptedAssemblyReferenceAttribute : Attribute
    {
        public EncryptedAssemblyReferenceAttribute(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; private set; }
    }

    /// <summary>
    /// Loads the module in debug mode whatever the command line says.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class DebugModeAttribute : Attribute
    {
        public DebugModeAttribute(bool value)
        {
            Value = value;
        }

        public bool Value { get; private set; }
    }
}
