/*
 * Builds a normative catalogue from an InfoPath catalogue document, replacing each selected course
 * element with a material branch taken from the database Document row whose id is the element's
 * course number. Deserialize opens the shared connection under a lock and runs the base class's
 * parsing inside one serializable transaction. ParseCourses overrides the base handling of course
 * elements and does the database lookups on that connection. Serialize is not supported, and
 * Dispose closes the connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml.Linq;
using Calvanex.Courses.Generation.Generators.Normative.Dto;
using Calvanex.Courses.Generation.InfoPath;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Simple;
using ServiceStack.OrmLite;

namespace Calvanex.Courses.Generation.Generators.Catalogue
{
    // The catalogue's origin (Calvanex.Courses names a package's CourseSource of its own).
    using CourseSource = Calvanex.Domain.Catalogue.CourseSource;

	public class CalvanexMasterCatalogueSerializer : InfoPathCatalogueSerializer, IDisposable
	{
		private IDbConnection _db;
		private readonly object _dbLock = new object();

		public CalvanexMasterCatalogueSerializer(IDbConnectionFactory connectionFactory)
			: base(MaterialType.Normative)
		{
			if (connectionFactory == null)
			{
				throw new ArgumentNullException("connectionFactory");
			}
			// The connection is created here but opened only on the first Deserialize call.
			_db = connectionFactory.CreateDbConnection();
		}

		protected override void ParseCourses(IEnumerable<XElement> courses, ContainerBranch parent)
		{
			// The counter advances only for courses actually added, so skipped courses leave no
			// gaps: the third added course gets Order 3 * OrderMultiplier.
			int order = 1;
			foreach (var course in courses)
			{
				if (ShouldSkipUnselectedCourse(course))
				{
					continue;
				}
				string courseNumber = CatalogueValueReader.Default.CourseNumber(course);
				int docId;
				// A missing or non-numeric course number skips the course silently, as does an id
				// with no Document row below.
				if (courseNumber == null || !int.TryParse(courseNumber, out docId))
				{
					continue;
				}
				var doc = _db.GetById<Document>(docId);
				if (doc == null)
				{
					continue;
				}

				var nbranch = new SimpleMaterialBranch(null, parent) 
				{ 
					UniqueId = doc.UniqueId,
					Code = doc.Code,
					Name = doc.Name,
					Order = order++ * OrderMultiplier,
					CatalogueType = MaterialType,
					Origin = CourseSource.Commercial,
				};
				parent.SubNodes.Add(nbranch);
			}
		}
		public override void Serialize(ContainerBranch[] catalogue, Stream stream)
		{
			throw new NotSupportedException();
		}

		public override Domain.Catalogue.Entities.Catalogue Deserialize(Stream stream)
		{
			// The single connection is shared, so the lock keeps two Deserialize calls from
			// opening it or nesting transactions at once.
			lock (_dbLock)
			{
				if (_db.State != ConnectionState.Open)
				{
					_db.Open();
				}
				// Every ParseCourses lookup made during base.Deserialize runs in this transaction,
				// which is disposed as soon as parsing returns or throws.
				using (_db.OpenTransaction(IsolationLevel.Serializable))
				{
					return base.Deserialize(stream);
				}
			}

		}

		public void Dispose()
		{
			_db.Dispose();
		}
	}
}
