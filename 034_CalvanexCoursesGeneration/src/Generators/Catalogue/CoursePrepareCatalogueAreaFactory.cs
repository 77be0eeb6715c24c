/*
 * Changes how course lists are turned into records. With versioning off, each selected element
 * goes straight to the base `CreateMaterial`. With versioning on, every stored revision of the
 * element's course number becomes its own record. A copy of the element is made and given the
 * revision's code and title before it goes through the base `CreateMaterial`.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Calvanex.Courses.Generation.InfoPath;
using Calvanex.Courses.Generation.Storage.FileSystem;

namespace Calvanex.Courses.Generation.Generators.Catalogue
{
	public class CoursePrepareCatalogueAreaFactory : CourseCatalogueAreaFactory
	{
		private StorageInfo _storageInfo;

		public CoursePrepareCatalogueAreaFactory(StorageInfo storageInfo) : base(storageInfo)
		{
			_storageInfo = storageInfo;
		}

		/// <summary>
		/// A training revision keeps its code as its name. Otherwise the first text of the `curs`
		/// element is used, with the leading code and following spaces or dots removed. With code
		/// "ABC-2", "ABC-2. Intro" becomes "Intro". No text throws `InvalidDataException`.
		/// </summary>
		protected virtual string ParseCourseName(StorageCourseInfo revision)
		{
			if (revision.IsTraining)
			{
				return revision.Code;
			}

			var titleNode = XDocument.Load(revision.XmlPath).Root.Elements(XName.Get("curs", "http://schemas.microsoft.com/office/infopath/2003/myXSD/2005-09-12T06:50:44")).Nodes().OfType<XText>().FirstOrDefault();

			if (titleNode == null)
				throw new InvalidDataException("Course has no title");

			var title = titleNode.Value.TrimStart();

			if(title.StartsWith(revision.Code))
				title = title.Substring(revision.Code.Length).Trim(new[] { ' ', '.' });

			return title;
		}

		protected override IEnumerable<CourseInfo> CreateMaterials(IEnumerable<XElement> elements, CourseArea parentArea, int activationNumber)
		{
			int order = 0;

			foreach (var e in elements)
			{
				// Unselected elements still advance the position, as in the base iterator.
				order++;

				if (CatalogueValueReader.Default.IsSelected(e))
				{
					if (!_storageInfo.Versioning)
					{
						// несохраняем старые версии, парсинг не нужен
						var info = CreateMaterial(e, parentArea, order * OrderMultiplier, activationNumber);
						if (info != null)
						{
							yield return info;
						}
						continue;
					}

					var courseNumber = CatalogueValueReader.Default.CourseNumber(e);
					if (courseNumber == null)
					{
						continue;
					}

					var revisions = _storageInfo.GetAllRevisions(courseNumber);

					// The copy carries the revision's own code, so the base cache keeps each
					// revision separately. All revisions of one element share the same order
					// value.
					foreach (var revision in revisions)
					{
						// создаем копию, ибо в текущей версии не можем изменить курс
						var eCopy = new XElement(e);
						// код материала
						CatalogueValueReader.Default.CourseNumberElement(eCopy).Value = revision.Code;
						// наименование материала
						CatalogueValueReader.Default.CourseNameElement(eCopy).Value = ParseCourseName(revision);

						var info = CreateMaterial(eCopy, parentArea, order * OrderMultiplier, activationNumber);
						if (info != null)
						{
							yield return info;
						}
					}
				}
			}
		}
	}
}
