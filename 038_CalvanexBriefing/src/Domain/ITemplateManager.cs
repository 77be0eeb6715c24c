/*
 * Adds a new template from a stream and a name, and returns it.
 */
using System.IO;

namespace Calvanex.Briefing.Domain {
    public interface ITemplateManager<T> {
        T AddNewTemplate(Stream stream, string name);
    }
}
