/*
 * Describes a SCORM source by its code. It gives the source's entries, a flag for whether it is
 * included in the course, and a hash computed as bytes.
 */
using System.Collections.Generic;

namespace Calvanex.Courses.Generation.Storage
{
    public interface IScormSourcesInfo
    {
        bool IncludeIntoCourse { get; }
        string Code { get; }
        IEnumerable<IScormEntry> GetEntries();
        byte[] ComputeScormHash();
    }
}
