/*
 * Adds no members of its own; Logo uses only inherited ones.
 */
using Calvanex.Core.Extensibility;

namespace Calvanex.UI
{
    public class LogoExtension : LayoutExtension, ICustomExtension
    {
        public LogoExtension()
        {

        }
    }
}
