/*
 * Walks a catalogue XML document as a fixed hierarchy: an optional root, then `CatalogAreas/Area`,
 * then `AreaObjects/Object`, then each object's `SubObject` elements. Course lists are read from
 * `SubObjectCourses/SubCourses` under sub-objects and from `ObjectCourses/Courses` under objects.
 * Each level becomes a `CourseArea` linked to its parent. An element whose name is blank is
 * dropped along with everything beneath it. Subclasses decide what each course element becomes,
 * through `CreateMaterial`, or replace the whole handling of a list by overriding `AddMaterials`.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using Calvanex.Courses.Generation.InfoPath;

namespace Calvanex.Courses.Generation.Generators.Catalogue
{
	public abstract class CourseAreaFactory<TMaterial>
	{
		/// <summary>
		/// Spaces positions apart. The third area, or the third element in a list, gets order
		/// 30000.
		/// </summary>
		public const int OrderMultiplier = 10000;
		private bool _missingGuidException;
		private bool _hasRootNode;
		/// <summary>
		/// One counter shared by every area level, in document order. It is reset at the start of
		/// each document.
		/// </summary>
		private int _order;

		protected abstract TMaterial CreateMaterial(XElement element, CourseArea parentArea, int order, int activationNumber);

		protected CourseAreaFactory(bool missingGuidException, bool hasRootNode)
		{
			_missingGuidException = missingGuidException;
			_hasRootNode = hasRootNode;
			_order = 0;
		}

		/// <summary>
		/// The constructor flag picks between throwing for a missing GUID, through
		/// `GuidOrException`, and taking a random one, through `GuidOrRandom`.
		/// </summary>
		protected virtual Guid GetGuid(XElement element, string name)
		{
			if (_missingGuidException)
			{
				return CatalogueValueReader.Default.GuidOrException(element, name);
			}
			else
			{
				return CatalogueValueReader.Default.GuidOrRandom(element, name);
			}
		}

		/// <summary>
		/// Pre-increments, so the first area after a reset gets 10000 and the next gets 20000.
		/// </summary>
		protected virtual int GetOrder()
		{
			return ++_order * OrderMultiplier;
		}

		/// <summary>
		/// Steps the counter back, so the next `GetOrder` returns the same value again.
		/// </summary>
		protected virtual void UndoOrder()
		{
			_order--;
		}

		/// <summary>
		/// A blank name returns before any order is taken, so skipped elements leave no gap. The
		/// GUID is read before the order, so a GUID failure does not advance the counter.
		/// </summary>
		protected virtual CourseArea CreateCourseArea(XElement element, string areaName, string areaGuid, CourseArea parent)
		{
			string name = CatalogueValueReader.Default.StringOrNull(element, areaName);

			if (String.IsNullOrWhiteSpace(name))
			{
				return null;
			}

			Guid guid = GetGuid(element, areaGuid);
			int order = GetOrder();

			return new CourseArea(guid, name, order, parent);
		}

		protected virtual CourseArea CreateCatalogueArea(XElement element, CourseArea parent)
		{
			return CreateCourseArea(element, "AreaName", "AreaGUID", parent);
		}

		protected virtual CourseArea CreateAreaObject(XElement element, CourseArea parent)
		{
			return CreateCourseArea(element, "ObjectName", "ObjectGUID", parent);
		}

		protected virtual CourseArea CreateSubObject(XElement element, CourseArea parent)
		{
			return CreateCourseArea(element, "SubObjectName", "SubObjectGUID", parent);
		}

		protected virtual CourseArea CreateRoot(XElement element)
		{
			return CreateCourseArea(element, "NameCoursesCatalog", "RootGUID", null);
		}

		/// <summary>
		/// Lazy iterator. Positions are 1-based and count elements for which `CreateMaterial`
		/// returns null, so later materials keep their list position.
		/// </summary>
		protected virtual IEnumerable<TMaterial> CreateMaterials(IEnumerable<XElement> elements, CourseArea parentArea, int activationNumber)
		{
			int order = 0;

			foreach (var e in elements)
			{
				var m = CreateMaterial(e, parentArea, ++order * OrderMultiplier, activationNumber);

				if (m != null)
				{
					yield return m;
				}
			}
		}

		protected virtual void AddMaterials(IList<TMaterial> materials, IEnumerable<XElement> elements, CourseArea parentArea, int activationNumber)
		{
			foreach (var m in CreateMaterials(elements, parentArea, activationNumber))
			{
				materials.Add(m);
			}
		}

		protected virtual IEnumerable<XElement> EnumerateCatalogueAreas(XElement element)
		{
			return element.Elements(XName.Get("CatalogAreas", CatalogueValueReader.Default.My)).Elements(XName.Get("Area", CatalogueValueReader.Default.My));
		}

		protected virtual IEnumerable<XElement> EnumerateAreaObjects(XElement element)
		{
			return element.Elements(XName.Get("AreaObjects", CatalogueValueReader.Default.My)).Elements(XName.Get("Object", CatalogueValueReader.Default.My));
		}

		protected virtual IEnumerable<XElement> EnumerateSubObjects(XElement element)
		{
			return element.Elements(XName.Get("SubObject", CatalogueValueReader.Default.My));
		}

		protected virtual IEnumerable<XElement> EnumerateSubCourses(XElement element)
		{
			return element.Elements(XName.Get("SubObjectCourses", CatalogueValueReader.Default.My)).Elements(XName.Get("SubCourses", CatalogueValueReader.Default.My));
		}

		protected virtual IEnumerable<XElement> EnumerateCourses(XElement element)
		{
			return element.Elements(XName.Get("ObjectCourses", CatalogueValueReader.Default.My)).Elements(XName.Get("Courses", CatalogueValueReader.Default.My));
		}

		public virtual IList<TMaterial> CreateMaterials(XDocument doc, int activationNumber)
		{
			_order = 0;

			List<TMaterial> result = new List<TMaterial>();
			// If the root's name is blank, the root is null and top-level areas get no parent.
			CourseArea root = _hasRootNode ? CreateRoot(doc.Root) : null;

			foreach (var ca in EnumerateCatalogueAreas(doc.Root))
			{
				CourseArea catalogueArea = CreateCatalogueArea(ca, root);

				if (catalogueArea != null)
				{
					foreach (XElement ao in EnumerateAreaObjects(ca))
					{
						CourseArea areaObject = CreateAreaObject(ao, catalogueArea);

						if (areaObject != null)
						{
							foreach (XElement so in EnumerateSubObjects(ao))
							{
								CourseArea subObject = CreateSubObject(so, areaObject);

								if (subObject != null)
								{
									// A sub-object's courses are added before its parent object's
									// own courses.
									var subCourses = EnumerateSubCourses(so);

									AddMaterials(result, subCourses, subObject, activationNumber);
								}
							}

							var courses = EnumerateCourses(ao);

							AddMaterials(result, courses, areaObject, activationNumber);
						}
					}
				}
			}

			return result;
		}
	}
}
