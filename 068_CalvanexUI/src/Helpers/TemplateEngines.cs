/*
 * Lists the template engine choices, ending with a custom template option.
 */
namespace Calvanex.UI.Helpers
{
    public enum TemplateEngines { Native, DoT, UnderscoreTt, UnderscoreJs, JsRender, Knockout, CustomTemplate }
}
