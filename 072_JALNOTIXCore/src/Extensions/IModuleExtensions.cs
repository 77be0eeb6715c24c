/*
 * Sets a public property on a module by its name through reflection, using the module's runtime
 * type.
 */
namespace JALNOTIX.Core.Extensions
{
    internal static class IModuleExtensions
    {
        #region Method(s)

        public static void SetProperty(this IModule module, string name, object value)
        {
            module.GetType().GetProperty(name).SetValue(module, value, null);
        }

        #endregion Method(s)
    }
}
