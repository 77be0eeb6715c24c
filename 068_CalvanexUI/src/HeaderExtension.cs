/*
 * A header layout extension whose settings come from LayoutExtension.
 */
using Calvanex.Core.Extensibility;

namespace Calvanex.UI
{
    public class HeaderExtension : LayoutExtension, ICustomExtension
    {
        public HeaderExtension()
            : base()
        {

        }
    }
}
