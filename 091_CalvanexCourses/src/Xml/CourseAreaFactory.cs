/*
 * Walks a catalogue document as a tree of areas (optional root, catalogue areas, area objects and
 * their sub-objects), building a CourseArea for each named node and handing every course element
 * beneath an object or sub-object to the abstract CreateMaterial together with its parent area.
 * The instance keeps one order counter that CreateMaterials resets, so area orders are numbered
 * across the whole document, while material orders restart for each group of course elements.
 * Constructor flags decide whether a missing area GUID throws or is replaced by a random one, and
 * whether a root area is read from the document element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Calvanex.Courses.Xml
{
    public abstract class CourseAreaFactory<TMaterial>
    {
        /// <summary>
        /// Spacing between consecutive order values: the n-th area gets n * 10000, and the k-th
        /// course element of a group gets k * 10000.
        /// </summary>
        public const int OrderMultiplier = 10000;

        #region fields

        private CatalogueValueReader _valueReader;
        /// <summary>
        /// When true, GetGuid throws FormatException for an area without a parsable GUID instead of
        /// inventing a random one.
        /// </summary>
        private bool _missingGuidException;
        private bool _hasRootNode;
        /// <summary>
        /// Count of areas ordered so far in the current document, shared by every area-creating
        /// method.
        /// </summary>
        private int _order;

        #endregion

        #region constructors

        protected CourseAreaFactory(CatalogueValueReader valueReader, bool missingGuidException, bool hasRootNode)
        {
            _valueReader = valueReader;
            _missingGuidException = missingGuidException;
            _hasRootNode = hasRootNode;
            _order = 0;
        }

        #endregion

        #region properties

        protected CatalogueValueReader ValueReader
        {
            get { return _valueReader; }
        }

        #endregion

        #region methods

        protected virtual Guid GetGuid(XElement element, string name)
        {
            if (_missingGuidException)
                return _valueReader.GuidOrException(element, name);

            return _valueReader.GuidOrRandom(element, name);
        }

        protected virtual int GetOrder()
        {
            // Pre-increments, so after a reset the first area gets 10000, the next 20000, and so
            // on.
            return ++_order * OrderMultiplier;
        }

        /// <summary>
        /// Steps the counter back one, so the next GetOrder call hands out the same value again.
        /// </summary>
        protected virtual void UndoOrder()
        {
            _order--;
        }

        protected virtual CourseArea CreateCourseArea(XElement element, string areaName, string areaGuid, CourseArea parent)
        {
            // The blank-name check comes before the GUID and order are taken, so a nameless area
            // neither consumes an order value nor triggers the missing-GUID exception, and the
            // caller then skips its whole subtree.
            string name = _valueReader.StringOrNull(element, areaName);
            if (String.IsNullOrWhiteSpace(name))
                return null;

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
            // The root reads its name and GUID from the document element itself and has no parent.
            return CreateCourseArea(element, "NameCoursesCatalog", "RootGUID", null);
        }

        protected virtual IEnumerable<TMaterial> CreateMaterials(IEnumerable<XElement> elements, CourseArea parentArea, int activationNumber)
        {
            // The position counts every element, including those CreateMaterial rejects, so after
            // a rejected first element the second gets 20000; being an iterator, CreateMaterial
            // runs only as AddMaterials enumerates.
            int order = 0;
            foreach (var element in elements)
            {
                var material = CreateMaterial(element, parentArea, ++order * OrderMultiplier, activationNumber);
                if (material != null)
                    yield return material;
            }
        }

        protected virtual void AddMaterials(IList<TMaterial> materials, IEnumerable<XElement> elements, CourseArea parentArea, int activationNumber)
        {
            foreach (var material in CreateMaterials(elements, parentArea, activationNumber))
                materials.Add(material);
        }

        protected virtual IEnumerable<XElement> EnumerateCatalogueAreas(XElement element)
        {
            return element.Elements(XName.Get("CatalogAreas", _valueReader.My)).Elements(XName.Get("Area", _valueReader.My));
        }

        protected virtual IEnumerable<XElement> EnumerateAreaObjects(XElement element)
        {
            return element.Elements(XName.Get("AreaObjects", _valueReader.My)).Elements(XName.Get("Object", _valueReader.My));
        }

        protected virtual IEnumerable<XElement> EnumerateSubObjects(XElement element)
        {
            // SubObject elements sit directly under the object, with no wrapper element as the
            // other levels have.
            return element.Elements(XName.Get("SubObject", _valueReader.My));
        }

        protected virtual IEnumerable<XElement> EnumerateSubCourses(XElement element)
        {
            return element.Elements(XName.Get("SubObjectCourses", _valueReader.My)).Elements(XName.Get("SubCourses", _valueReader.My));
        }

        protected virtual IEnumerable<XElement> EnumerateCourses(XElement element)
        {
            return element.Elements(XName.Get("ObjectCourses", _valueReader.My)).Elements(XName.Get("Courses", _valueReader.My));
        }

        public virtual IList<TMaterial> CreateMaterials(XDocument doc, int activationNumber)
        {
            // Reset so that repeated calls number areas from 10000 again.
            _order = 0;
            IList<TMaterial> materials = new List<TMaterial>();

            // Without a root node, or when the root has a blank name, catalogue areas get a null
            // parent.
            CourseArea root = _hasRootNode ? CreateRoot(doc.Root) : null;
            foreach (var catalogue in EnumerateCatalogueAreas(doc.Root))
            {
                var catalogueArea = CreateCatalogueArea(catalogue, root);
                if (catalogueArea == null)
                    continue;

                foreach (var areaObject in EnumerateAreaObjects(catalogue))
                {
                    var areaObjectArea = CreateAreaObject(areaObject, catalogueArea);
                    if (areaObjectArea == null)
                        continue;

                    foreach (var subObject in EnumerateSubObjects(areaObject))
                    {
                        var subObjectArea = CreateSubObject(subObject, areaObjectArea);
                        if (subObjectArea == null)
                            continue;

                        // Sub-object courses are added before the object's own courses, so for
                        // each object they come first in the result list.
                        var subCourses = EnumerateSubCourses(subObject);
                        AddMaterials(materials, subCourses, subObjectArea, activationNumber);
                    }

                    var courses = EnumerateCourses(areaObject);
                    AddMaterials(materials, courses, areaObjectArea, activationNumber);
                }
            }


            return materials;
        }

        /// <summary>
        /// Returns the material for one course element, or null to leave it out of the result;
        /// order is the element's position in its group times OrderMultiplier.
        /// </summary>
        protected abstract TMaterial CreateMaterial(XElement element, CourseArea parentArea, int order, int activationNumber);

        #endregion
    }
}
