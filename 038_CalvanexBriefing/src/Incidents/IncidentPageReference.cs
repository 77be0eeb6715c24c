/*
 * Holds one page file of an incident package and opens a new stream over it on each OpenPage call;
 * the caller disposes the stream.
 */
using System.IO;
using Calvanex.Courses.Package;

namespace Calvanex.Briefing.Incidents
{
    public class IncidentPageReference
    {
        public IncidentPageReference(PackageFile file)
        {
            _file = file;
        }

        private PackageFile _file;

        public virtual Stream OpenPage()
        {
            return _file.Open();
        }
    }
}
