/*
 * Exposes a catalogue read from the course partition of an opened package, and owns the package
 * reader: the reader is disposed if construction fails or when the facade is disposed.
 * CatalogueType, Areas and MaterialMembership all read through the stub loaded once in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using Calvanex.Courses.Package;
using Calvanex.Courses.Stubs;

namespace Calvanex.Courses
{
	public class EccCatalogueFacade : ICatalogueFacade, IDisposable
	{
		#region Instance fields


		private CatalogueStub _catalogue;
		private ICoursePackageReader _reader;

		#endregion

		#region .ctor

		public EccCatalogueFacade(ICoursePackageReader reader)
		{
			_reader = reader;

			try
			{
				var structurePartition = reader.OpenPartition(PackagePartitionType.Course);
				var timeStampFile = structurePartition.GetFile("/.timeStamp");
				// The time stamp file is optional; without it TimeStamp stays default(DateTime).
				if (timeStampFile != null)
					TimeStamp = timeStampFile.AsObject<DateTime>();

				_catalogue = structurePartition.GetFile("/.catalogue").AsObject<CatalogueStub>();
			}
			catch
			{
				// A null reader has already failed at OpenPartition, so it is only rethrown.
				if (reader != null)
					reader.Dispose();
				throw;
			}
		}

		#endregion

		#region ICatalogueFacade Members

		public DateTime TimeStamp { get; private set; }

		public CourseType CatalogueType { get { return _catalogue.CatalogueType; } }

		public IList<CourseAreaNode> Areas { get { return _catalogue.Areas; } }

		public IDictionary<UniqueObject, CourseAreaNodeReference[]> MaterialMembership { get { return _catalogue.MaterialMembership; } }

		/// <summary>
		/// Возвращает путь файла, из которого загружен данный контент.
		/// </summary>
		public string FileName { get { return _reader.FileName; } }

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			if (_reader != null)
				_reader.Dispose();
		}

		#endregion
	}
}
