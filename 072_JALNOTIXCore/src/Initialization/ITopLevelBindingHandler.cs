/*
 * Handles a top-level XML element against the root binding.
 */
using System.Xml.Linq;

namespace JALNOTIX.Core.Initialization
{
    public interface ITopLevelBindingHandler : IBindingHandler
    {
        void Handle(XElement element, IRootBinding rootBinding);
    }
}
