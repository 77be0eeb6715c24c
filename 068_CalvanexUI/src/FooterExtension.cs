/*
 * A footer layout extension whose settings come from LayoutExtension.
 */
using Calvanex.Core.Extensibility;

namespace Calvanex.UI
{
    public class FooterExtension : LayoutExtension, ICustomExtension
    {
        public FooterExtension()
            : base()
        {

        }
    }
}
