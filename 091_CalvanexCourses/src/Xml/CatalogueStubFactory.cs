/*
 * Builds a single catalogue stub from an XML document by running the area walk of
 * CourseAreaFactory. CreateMaterials resets the per-call dictionaries and runs the base pass.
 * During that pass, the AddMaterials override records which area nodes list each selected course
 * version, and at what order, and grows the tree of area nodes that hold courses. Every element
 * maps to the same catalogue instance. At the end, the membership lists are copied onto it as
 * arrays.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Linq;
using Calvanex.Courses;
using Calvanex.Courses.Stubs;
using System.Collections.Generic;

namespace Calvanex.Courses.Xml {

  public class CatalogueStubFactory : CourseAreaFactory<CatalogueStub> {

    private IDictionary<Guid, CourseAreaNode> _areaNodes;
    private IDictionary<UniqueObject, IList<CourseAreaNodeReference>> _membership;
    private CatalogueStub _catalogue;
    private StorageInfo _storageInfo;

    public CatalogueStubFactory(StorageInfo storageInfo, bool hasRootNode)
      : base(new CatalogueValueReader("http://schemas.microsoft.com/office/infopath/2003/myXSD/2008-04-01T08:46:06"), true, hasRootNode) {
        _storageInfo = storageInfo;
    }

    /// <summary>
    /// Returns null for unselected elements or ones without a course number; otherwise it reads the
    /// version through storage, which throws when the course directory is missing.
    /// </summary>
    private UniqueObject GetVersionInfo(XElement element) {
      if (!ValueReader.IsSelected(element)) return null;
      var code = ValueReader.CourseNumber(element);
      if (code == null) return null;
      return _storageInfo.GetStorageCourseInfo(code).GetVersion();
    }

    private void FillMaterialMembership(IEnumerable<XElement> elements, Guid nodeId) {
      int index = 0;
      foreach (var element in elements) {
        // The index counts every element, skipped ones included, so order keeps the list position:
        // the third element gets 3 * OrderMultiplier.
        index++;
        var courseVersion = GetVersionInfo(element);
        if (courseVersion == null) continue;
        IList<CourseAreaNodeReference> areaNodeRefs;
        if (!_membership.TryGetValue(courseVersion, out areaNodeRefs)) {
          areaNodeRefs = new List<CourseAreaNodeReference>();
          _membership.Add(courseVersion, areaNodeRefs);
        }
        areaNodeRefs.Add(new CourseAreaNodeReference(nodeId, index * OrderMultiplier));
      }
    }
    
    protected override void AddMaterials(IList<CatalogueStub> materials, IEnumerable<XElement> elements, CourseArea parentArea, int activationNumber) {
      FillMaterialMembership(elements, parentArea.Id);
      // Membership is recorded first; the node tree is extended once per area, and only for areas
      // that list elements.
      if (_areaNodes.ContainsKey(parentArea.Id) || !elements.Any()) return;
      CourseAreaNode lastAreaNode = null;
      // Climbs towards the root, creating a node for each unregistered area and hanging the
      // previous child under it, until an ancestor already has a node. Example: C under B under
      // root A, none registered, yields A→B→C, with A added to the catalogue's top-level areas.
      while (parentArea.Parent != null) {
        CourseAreaNode parentCAN = new CourseAreaNode(parentArea);
        _areaNodes.Add(parentArea.Id, parentCAN);
        if (lastAreaNode != null) {
          parentCAN.Areas.Add(lastAreaNode);
          lastAreaNode = null; }
        CourseAreaNode topCAN;
        if (_areaNodes.TryGetValue(parentArea.Parent.Id, out topCAN)) {
          topCAN.Areas.Add(parentCAN);
          break;
        }
        lastAreaNode = parentCAN;
        parentArea = parentArea.Parent;
      }
      if (parentArea.Parent == null && !_areaNodes.ContainsKey(parentArea.Id)) {
        CourseAreaNode lastCAN = new CourseAreaNode(parentArea);
        if (lastAreaNode != null)
          lastCAN.Areas.Add(lastAreaNode);
        _areaNodes.Add(parentArea.Id, lastCAN);
        _catalogue.Areas.Add(lastCAN);
      }
    }

    public override IList<CatalogueStub> CreateMaterials(XDocument doc, int activationNumber) {
      _areaNodes = new Dictionary<Guid, CourseAreaNode>();
      _membership = new Dictionary<UniqueObject, IList<CourseAreaNodeReference>>();
      _catalogue = new CatalogueStub { CatalogueType = CourseType.Course };
      base.CreateMaterials(doc, activationNumber);
      _catalogue.MaterialMembership = _membership.ToDictionary(k => k.Key, v => v.Value.ToArray());
      _areaNodes = null;
      _membership = null;
      return new List<CatalogueStub>(1) { _catalogue };
    }

    public virtual CatalogueStub CreateCatalogue(XDocument doc, CourseType catalogueType) {
      var catalogue = CreateMaterials(doc, 0).Single();
      catalogue.CatalogueType = catalogueType;
      return catalogue;
    }

    protected override CatalogueStub CreateMaterial(XElement element, CourseArea parentArea, int order, int activationNumber) {
      return _catalogue;
    }
  }
}
