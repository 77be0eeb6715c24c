/*
 * Exposes the course partition of an incident package. Identity comes from /.info, read lazily,
 * and the pages are the files of the pages directory ordered by number. The instance registers
 * itself in CoursesCache on construction. Dispose disposes the reader and removes that cache
 * entry. Version is always 1.
 */
using System;
using System.IO;
using System.Linq;
using Calvanex.Courses;
using Calvanex.Courses.Caching;
using Calvanex.Courses.Package;

namespace Calvanex.Briefing.Incidents
{
    public class EapIncidentFacade : IIncidentFacade
    {
		public EapIncidentFacade(ICoursePackageReader reader)
		{
            _reader = reader;
			IncidentDirectory = reader.OpenPartition(PackagePartitionType.Course);
            _incidentInfo = new Lazy<MaterialInfo>(() => IncidentDirectory.GetFile("/.info").AsObject<MaterialInfo>());
            _cacheEntry = CoursesCache.Add(this);

            // Names are parsed as integers, so page 10 follows page 9 rather than page 1. A
            // non-numeric name throws a FormatException during construction, and Cast throws for
            // any member that is not a PackageFile.
            Pages = IncidentDirectory.GetDirectory("pages").Members.Cast<PackageFile>().OrderBy(p => int.Parse(p.Name)).Select(p => new IncidentPageReference(p)).ToArray();
		}

        private ICoursePackageReader _reader;
        private CoursesCacheEntry _cacheEntry;

        private Lazy<MaterialInfo> _incidentInfo;

        Guid IUnique.Id { get { return this.IncidentInfo.Id; } }
        int IUnique.Version { get { return 1; } }

		#region IDisposable

		public void Dispose()
		{
			if (_reader != null)
                _reader.Dispose();

            CoursesCache.Remove(_cacheEntry);
		}

		#endregion

		public PackageDirectory IncidentDirectory { get; private set; }

		public MaterialInfo IncidentInfo { get { return _incidentInfo.Value; } }

        public IncidentPageReference[] Pages { get; private set; }

        public string FileName
		{
			get { return _reader.FileName; }
		}

		public Stream OpenSourceStream()
		{
			return IncidentDirectory.GetFile("/.source").Open();
		}
    }
}
