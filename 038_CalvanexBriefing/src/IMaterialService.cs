/*
 * Creates a material package from a source stream, with a docx flag, and returns its info.
 */
using System.IO;

namespace Calvanex.Briefing
{
    public interface IMaterialService
    {
        MaterialInfo Create(Stream source, string destination, string name, bool isDocx);
    }
}
