using ServiceStack.Text;

namespace JALNOTIX.Core
{
    /// <summary>
    /// The JSON settings scope for text handed to clients and stored messages: without the type
    /// information that other serialisations switch on globally (as ServiceStackJsonResult does).
    /// </summary>
    public static class JsConfigScopeFactory
    {
        public static JsConfigScope Make()
        {
            return JsConfig.With(new Config { IncludeTypeInfo = false, ExcludeTypeInfo = true });
        }
    }
}
