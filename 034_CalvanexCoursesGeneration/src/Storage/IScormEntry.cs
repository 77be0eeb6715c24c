/*
 * Describes one SCORM entry by its relative path, with a way to open its content as a stream.
 */
using System.IO;

namespace Calvanex.Courses.Generation.Storage
{
    public interface IScormEntry
    {
        string RelativePath { get; }
        System.IO.Stream OpenStream();
    }
}
