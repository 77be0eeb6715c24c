/*
 * Picks a handler for an XML element: a top-level handler for the root binding, or a child handler
 * that works under a parent.
 */
using System.Xml.Linq;

namespace JALNOTIX.Core.Initialization
{
    public interface IBindingHandlerFactory
    {
        ITopLevelBindingHandler GetTopLevelBindingHandler(XElement element);

        IChildBindingHandler GetSubBindingHandler(XElement element);
    }
}
