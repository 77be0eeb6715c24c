/*
 * Builds one catalogue object from a catalogue XML document. It reuses the base class's walk over
 * areas, objects and sub-objects, but replaces how each course list is handled. A tree node is
 * made for an area only once a non-empty course list is found under it, and any of its ancestors
 * that lack nodes are linked in at the same time. Each selected course's storage version is
 * recorded against the nodes that list it, with its position in the list. `CreateMaterials` must
 * run for each document, because it creates the dictionaries that `AddMaterials` fills and clears
 * them when it is done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Calvanex.Courses.Generation.InfoPath;
using Calvanex.Courses.Generation.Storage.FileSystem;
using Calvanex.Courses;
using Calvanex.Courses.Model.Dto;
using Calvanex.Domain.Catalogue;

namespace Calvanex.Courses.Generation.Generators.Catalogue
{
	public class CatalogueDtoFactory : CourseAreaFactory<CatalogueDto>
	{
		/// <summary>
		/// Area id to tree node. Only this method's walk fills it, and it exists only while
		/// `CreateMaterials` runs.
		/// </summary>
		private IDictionary<Guid, CourseAreaNode> _areaNodes;
		/// <summary>
		/// For each course version, one reference per listing. A version that appears under several
		/// areas collects a reference for each of them.
		/// </summary>
		private IDictionary<UniqueObject, IList<CourseAreaNodeReference>> _membership;
		private CatalogueDto _catalogue;
		private StorageInfo _storageInfo;

		public CatalogueDtoFactory(StorageInfo storageInfo, bool hasRootNode)
			: base(true, hasRootNode)
		{
			_storageInfo = storageInfo;
		}

		/// <summary>
		/// Returns null for an unselected element, for one without a course number, or when the
		/// storage entry gives no version. The caller skips every null result.
		/// </summary>
		private UniqueObject GetVersionInfo(XElement element)
		{
			if (!CatalogueValueReader.Default.IsSelected(element))
			{
				return null;
			}

			var courseNumber = CatalogueValueReader.Default.CourseNumber(element);

			if (courseNumber == null)
			{
				return null;
			}

			var storageCourseInfo = _storageInfo.GetStorageCourseInfo(courseNumber);

			return storageCourseInfo.GetVersion();
		}

		private void FillMaterialMembership(IEnumerable<XElement> elements, Guid nodeId)
		{
			// Counts every element, skipped ones included. The third element gets 30000 even if
			// the first two were not selected.
			int order = 0;

			foreach (var element in elements)
			{
				order++;

				var version = GetVersionInfo(element);

				if (version != null)
				{
					IList<CourseAreaNodeReference> list;

					if (!_membership.TryGetValue(version, out list))
					{
						list = new List<CourseAreaNodeReference>();

						_membership.Add(version, list);
					}

					list.Add(new CourseAreaNodeReference(nodeId, order * OrderMultiplier));
				}
			}
		}

		protected override void AddMaterials(IList<CatalogueDto> materials, IEnumerable<XElement> elements, CourseArea parentArea, int activationNumber)
		{
			// An area that already has a node, including when it was added as the ancestor of an
			// earlier sub-object, only adds the memberships of its own elements.
			if (_areaNodes.ContainsKey(parentArea.Id))
			{
				FillMaterialMembership(elements, parentArea.Id);
				return;
			}

			// An empty list gives the area no node. A later non-empty list for the same area still
			// builds one.
			if (!elements.Any())
			{
				return;
			}

			FillMaterialMembership(elements, parentArea.Id);

			CourseAreaNode areaNode = null;

			// Climbs toward the top and chains the new nodes. For sub-object S under object O
			// under area A under root R, this builds S, O and A, puts each inside the next, and
			// leaves A pending for R. The climb stops early, attaching the chain, as soon as an
			// ancestor already has a node.
			for (; parentArea.Parent != null; parentArea = parentArea.Parent)
			{
				var materialNode = new CourseAreaNode(parentArea);

				_areaNodes.Add(parentArea.Id, materialNode);

				if (areaNode != null)
				{
					materialNode.Areas.Add(areaNode);
					areaNode = null;
				}

				CourseAreaNode parentNode;

				if (_areaNodes.TryGetValue(parentArea.Parent.Id, out parentNode))
				{
					parentNode.Areas.Add(materialNode);
					break;
				}

				areaNode = materialNode;
			}

			// After a break, `parentArea` still has a parent, so this is skipped. Only a climb
			// that reached the top area without meeting an existing node makes that area a
			// top-level catalogue node.
			if (parentArea.Parent == null && !_areaNodes.ContainsKey(parentArea.Id))
			{
				var materialNode = new CourseAreaNode(parentArea);

				if (areaNode != null)
				{
					materialNode.Areas.Add(areaNode);
				}

				_areaNodes.Add(parentArea.Id, materialNode);

				_catalogue.Areas.Add(materialNode);
			}
		}

		public override IList<CatalogueDto> CreateMaterials(XDocument doc, int activationNumber)
		{
			// Fresh state on each call, so one instance can build several catalogues one after
			// another.
			_areaNodes = new Dictionary<Guid, CourseAreaNode>();
			_membership = new Dictionary<UniqueObject, IList<CourseAreaNodeReference>>();
			_catalogue = new CatalogueDto()
			{
				CatalogueType = MaterialType.Course
			};

			base.CreateMaterials(doc, activationNumber);

			// The lists become arrays, and then the working dictionaries are dropped.
			_catalogue.MaterialMembership = _membership.ToDictionary(k => k.Key, v => v.Value.ToArray());

			_areaNodes = null;
			_membership = null;

			return new List<CatalogueDto>(1)
			{
				_catalogue
			};
		}

		public virtual CatalogueDto CreateCatalogue(XDocument doc, MaterialType catalogueType)
		{
			// Builds with activation number 0, then replaces the default `Course` type with the
			// one requested.
			var cat = CreateMaterials(doc, 0).Single();

			cat.CatalogueType = catalogueType;

			return cat;
		}

		protected override CatalogueDto CreateMaterial(XElement element, CourseArea parentArea, int order, int activationNumber)
		{
			return _catalogue;
		}
	}
}
