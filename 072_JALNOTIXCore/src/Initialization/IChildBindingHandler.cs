/*
 * Handles a nested XML element by passing its binding to the parent container.
 */
using System.Xml.Linq;

namespace JALNOTIX.Core.Initialization
{
    public interface IChildBindingHandler : IBindingHandler
    {
        void Handle(XElement element, IBindingContainer parentBinding);
    }
}
