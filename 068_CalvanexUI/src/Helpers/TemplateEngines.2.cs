/*
 * Selects the body template engine; DoT adds doT templates and an option.
 */
namespace Calvanex.UI.Helpers
{
    public enum TemplateEngines
    {
        Native,
        DoT
    }
}
