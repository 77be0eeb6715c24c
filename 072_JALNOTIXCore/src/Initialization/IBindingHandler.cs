/*
 * Tells whether a handler accepts a given configuration XML element.
 */
using System.Xml.Linq;

namespace JALNOTIX.Core.Initialization
{
    public interface IBindingHandler
    {
        bool CanHandle(XElement element);
    }
}
