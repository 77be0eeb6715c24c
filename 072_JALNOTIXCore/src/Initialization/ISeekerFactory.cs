/*
 * Builds a seeker from an XML document and an assembly name resolver.
 */
using System.Xml.Linq;

namespace JALNOTIX.Core.Initialization
{
    public interface ISeekerFactory
    {
        ISeeker CreateAssemblySeeker(XDocument doc, IAssembyNameResolver resolver);
    }
}
