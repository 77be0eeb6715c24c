/*
 * Converts a course catalogue tree to and from an XML form document in which a catalogue root
 * holds areas, areas hold objects and objects hold sub-objects, each with a name and GUID plus
 * lists of courses. Serialize measures how many container levels the tree has, accepts only 2 to
 * 4, and builds the document through CreateInfoPathDocument; its Populate methods walk areas,
 * objects and sub-objects and call PopulateCourses for each list of materials. Deserialize loads
 * the XML, builds an optional root from the catalogue name and GUID, and passes the area elements
 * to ParseAreas, which goes down through ParseObjects and ParseSubObjects. Building course nodes
 * is left to the derived class's ParseCourses, and both directions share the namespace constants
 * in Xmlns and the MaterialType given at construction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Calvanex.Courses.Generation.Generators.Catalogue.Dto;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Simple;
using Calvanex.Domain.Common;

namespace Calvanex.Courses.Generation.InfoPath
{
    // The catalogue's origin (Calvanex.Courses names a package's CourseSource of its own).
    using CourseSource = Calvanex.Domain.Catalogue.CourseSource;

    /// <summary>
    /// Derived classes only have to turn course elements into material nodes; the container levels,
    /// their ordering and the document envelope are all handled here.
    /// </summary>
    public abstract class InfoPathCatalogueSerializerBase : ICatalogueSerializer
    {
        public const string DefaultInfoPathSolutionHref = "http://portal/v30/Forms/template.xsn";
        public const string DefaultInfoPathSolutionPIVersion = "1.0.0.0";
        public const string DefaultInfoPathSolutionProductVersion = "12.0.0";
        public const string DefaultInfoPathSolutionName = "urn:schemas-microsoft-com:office:infopath:J-2-knc-37eam-5-j301nb--v-3-0-:-myXSD-2008-04-01T08-46-06";
        public const string DefaultInfoPathSolutionVersion = "1.0.0.35";
        /// <summary>
        /// Sibling containers get Order values spaced by this step (10000, 20000, 30000, ...), and
        /// a root gets MaterialType's numeric value times it.
        /// </summary>
        protected const int OrderMultiplier = 10000;

        /// <summary>
        /// Every element and attribute name read or written in this class is built in one of these
        /// namespaces, so a document that uses other URIs is not recognised when parsed.
        /// </summary>
        protected class Xmlns
        {
            public const string My = "http://schemas.microsoft.com/office/infopath/2003/myXSD/2008-04-01T08:46:06";
            public const string Xsi = "http://www.w3.org/2001/XMLSchema-instance";
            public const string Xd = "http://schemas.microsoft.com/office/infopath/2003";
        }

        /// <summary>
        /// Only feeds the href attribute of the solution processing instruction; the other values
        /// in that instruction come from the constants above.
        /// </summary>
        private readonly string _infoPathSolutionHref;

        protected InfoPathCatalogueSerializerBase(MaterialType materialType)
            : this(materialType, null)
        {
        }

        protected InfoPathCatalogueSerializerBase(MaterialType materialType, string infoPathSolutionHref)
        {
            MaterialType = materialType;
            // A null, empty or whitespace-only href falls back to the default, so the processing
            // instruction always gets a value.
            _infoPathSolutionHref = string.IsNullOrWhiteSpace(infoPathSolutionHref) ? DefaultInfoPathSolutionHref : infoPathSolutionHref;
        }

        protected string InfoPathSolutionHref => _infoPathSolutionHref;
        protected MaterialType MaterialType { get; private set; }

        #region Parsing of input xml
        /// <summary>
        /// With a root node, each kept area is added to rootNode.SubNodes and the result is a
        /// one-element array holding that root; without one, the areas are collected in a list and
        /// returned as the top-level array.
        /// </summary>
        protected virtual ContainerBranch[] ParseAreas(IEnumerable<XElement> areas, ContainerBranch rootNode)
        {
            var areaContainers = rootNode == null ? new LinkedList<ContainerBranch>() : null;
            // The counter grows only for areas that are kept, so if the second of three areas has
            // no name, the third gets Order 20000 rather than 30000.
            var order = 1;
            foreach (var area in areas)
            {
                var areaName = CatalogueValueReader.Default.StringOrNull(area, "AreaName");
                if (areaName == null)
                    continue;

                var areaGuid = CatalogueValueReader.Default.GuidOrDefault(area, "AreaGUID");
                // An element whose GUID is missing or unparsable yields Guid.Empty and is skipped
                // along with everything beneath it.
                if (areaGuid == default(Guid))
                    continue;

                var node = new SimpleContainerBranch
                {
                    UniqueId = areaGuid,
                    Name = areaName,
                    Order = (order++) * OrderMultiplier,
                    CatalogueType = this.MaterialType,
                    Origin = CourseSource.Commercial
                };

                if (rootNode != null)
                    rootNode.SubNodes.Add(node);
                else
                    areaContainers.AddLast(node);

                // Objects sit inside an AreaObjects wrapper; an area without that wrapper stays as
                // an empty container.
                var areaObjects = area.Element(XName.Get("AreaObjects", Xmlns.My));
                if (areaObjects != null)
                {
                    var objects = areaObjects.Elements(XName.Get("Object", Xmlns.My));
                    ParseObjects(objects, node);
                }
            }

            return rootNode == null ? areaContainers.ToArray() : new[] { rootNode };
        }

        /// <summary>
        /// Sub-objects are the deepest container level read here, so below them only courses
        /// (SubObjectCourses/SubCourses) are parsed.
        /// </summary>
        protected virtual void ParseSubObjects(IEnumerable<XElement> subObjects, ContainerBranch parent)
        {
            var order = 1;
            foreach (var subObject in subObjects)
            {
                var subObjectName = CatalogueValueReader.Default.StringOrNull(subObject, "SubObjectName");
                if (subObjectName == null)
                    continue;

                var objectGuid = CatalogueValueReader.Default.GuidOrDefault(subObject, "SubObjectGUID");
                if (objectGuid == default(Guid))
                    continue;

                var node = new SimpleContainerBranch(parent) { UniqueId = objectGuid, Name = subObjectName, Order = (order++) * OrderMultiplier, CatalogueType = this.MaterialType, Origin = CourseSource.Commercial };
                parent.SubNodes.Add(node);

                var coursesElement = subObject.Element(XName.Get("SubObjectCourses", Xmlns.My));
                if (coursesElement != null)
                {
                    var courses = coursesElement.Elements(XName.Get("SubCourses", Xmlns.My));
                    ParseCourses(courses, node);
                }
            }
        }

        /// <summary>
        /// Each object may carry its own courses in ObjectCourses/Courses and, as direct children
        /// with no wrapper, SubObject elements parsed by ParseSubObjects.
        /// </summary>
        protected virtual void ParseObjects(IEnumerable<XElement> objects, ContainerBranch parent)
        {
            var order = 1;
            foreach (var columnObject in objects)
            {
                // Required, if blank skip - is not completed
                var objectName = CatalogueValueReader.Default.StringOrNull(columnObject, "ObjectName");
                if (objectName == null)
                    continue;

                var objectGuid = CatalogueValueReader.Default.GuidOrDefault(columnObject, "ObjectGUID");
                if (objectGuid == default(Guid))
                    continue;

                var node = new SimpleContainerBranch(parent) { UniqueId = objectGuid, Name = objectName, Order = (order++) * OrderMultiplier, CatalogueType = this.MaterialType, Origin = CourseSource.Commercial };
                parent.SubNodes.Add(node);

                var coursesElement = columnObject.Element(XName.Get("ObjectCourses", Xmlns.My));
                if (coursesElement != null)
                {
                    var courses = coursesElement.Elements(XName.Get("Courses", Xmlns.My));
                    ParseCourses(courses, node);
                }

                var subObjects = columnObject.Elements(XName.Get("SubObject", Xmlns.My));
                ParseSubObjects(subObjects, node);
            }
        }

        /// <summary>
        /// Receives the course elements of one object or sub-object and is expected to add material
        /// nodes to parent.
        /// </summary>
        protected abstract void ParseCourses(IEnumerable<XElement> courses, ContainerBranch parent);

        /// <summary>
        /// Returns null when the catalogue name is missing or blank or the RootGUID is missing or
        /// not a valid GUID; the areas are then returned without a root.
        /// </summary>
        protected virtual ContainerBranch ParseRootNode(XElement element)
        {
            var coursesCatalogNameElement = element.Element(XName.Get("NameCoursesCatalog", Xmlns.My));
            if (coursesCatalogNameElement == null)
                return null;

            var rootNodeName = coursesCatalogNameElement.Value;
            if (string.IsNullOrWhiteSpace(rootNodeName))
                return null;

            var rootGuidElement = element.Element(XName.Get("RootGUID", Xmlns.My));
            if (rootGuidElement == null)
                return null;

            if (!Guid.TryParse(rootGuidElement.Value, out var rootGuid))
                return null;

            // The root's order comes from the material type, not from a position counter, so roots
            // of different material types sort by type.
            return new SimpleContainerBranch { UniqueId = rootGuid, Name = rootNodeName, Order = ((int)this.MaterialType) * OrderMultiplier, CatalogueType = this.MaterialType, Origin = CourseSource.Commercial };
        }

        /// <summary>
        /// Проверяет насколько глубоко вложены узлы каталога
        /// </summary>
        /// <remarks>Рекурсивный метод, который при слишком глубоком наполении каталога вызовет переполнение стека</remarks>
        private static int DetermineCatalogueDeepness(IEnumerable<ContainerBranch> branches)
        {
            // Keeps only the container children of each branch and drops branches that have none,
            // then recurses into each group and adds one level for the current one. For a root
            // holding areas that hold objects that hold sub-objects, the result is 1+1+1+1 = 4;
            // material nodes never add a level.
            var subContainerChildren = branches.Select(b => b.SubNodes.OfType<ContainerBranch>()).Where(sc => sc.Any()).ToArray();
            // An empty sequence counts as zero levels, which Serialize treats as too shallow.
            int currentLevel = branches.Any() ? 1 : 0;

            int nextLevel = 0;
            foreach (var subContainerBranch in subContainerChildren)
            {
                var subLevel = DetermineCatalogueDeepness(subContainerBranch);
                if (subLevel > nextLevel)
                    nextLevel = subLevel;
            }

            return currentLevel + nextLevel;
        }
        #endregion

        #region Serialization of containers to xml
        /// <summary>
        /// The attribute values are joined into one string with quotes added here, so none of them
        /// are escaped.
        /// </summary>
        protected virtual XProcessingInstruction CreateMsoInfoPathSolutionProcessingInstruction()
        {
            var pi = string.Format("PIVersion=\"{0}\" href=\"{1}\" productVersion=\"{2}\"  name=\"{3}\" solutionVersion=\"{4}\"",
                                   DefaultInfoPathSolutionPIVersion, InfoPathSolutionHref,
                                   DefaultInfoPathSolutionProductVersion, DefaultInfoPathSolutionName,
                                   DefaultInfoPathSolutionVersion);
            return new XProcessingInstruction("mso-infoPathSolution", pi);
        }

        protected virtual XProcessingInstruction CreateMsoApplicationProcessingInstruction()
        {
            return new XProcessingInstruction("mso-application", "progid=\"InfoPath.Document\"");
        }

        /// <summary>
        /// Declares the xsi, my and xd prefixes on the root so that child elements use them instead
        /// of redeclaring the namespaces, and sets xml:lang to "ru".
        /// </summary>
        protected virtual XElement CreateRootElement()
        {
            return new XElement(XName.Get("CoursesCatalog", Xmlns.My), new object[]
            {
                new XAttribute(XNamespace.Xmlns + "xsi", Xmlns.Xsi),
                new XAttribute(XNamespace.Xmlns + "my", Xmlns.My),
                new XAttribute(XNamespace.Xmlns + "xd", Xmlns.Xd),
                new XAttribute(XNamespace.Xml + "lang", "ru")
            });
        }

        /// <summary>
        /// When rootBranch is null both elements are written empty, and ParseRootNode later reads
        /// that blank name as no root, so a catalogue without a root reads back as a flat array of
        /// areas.
        /// </summary>
        protected virtual void AppendRootElementToCatalogue(XElement rootNode, ContainerBranch rootBranch)
        {
            var rootNameElement = new XElement(XName.Get("NameCoursesCatalog", Xmlns.My));
            var rootGuidElement = new XElement(XName.Get("RootGUID", Xmlns.My));
            if (rootBranch != null)
            {
                rootNameElement.Add(rootBranch.Name);
                rootGuidElement.Add(rootBranch.UniqueId);
            }

            // CountSectionFields is always written as 0 and is not read back by Deserialize.
            rootNode.Add(new XElement(XName.Get("CountSectionFields", Xmlns.My), 0));
            rootNode.Add(rootNameElement, rootGuidElement);
        }

        /// <summary>
        /// The container element is added even when there are no materials, so an object without
        /// courses still gets an empty course list; the naming convention supplies every element
        /// name.
        /// </summary>
        protected virtual void PopulateCourses(XElement parent, IEnumerable<MaterialBranch> materials, InfoPathMaterialElementNamingConvention namingConvention)
        {
            var container = new XElement(XName.Get(namingConvention.Container, Xmlns.My));
            parent.Add(container);
            foreach (var material in materials)
            {
                var courseElement = new XElement(XName.Get(namingConvention.Element, Xmlns.My), new object[]
                {
                    new XElement(XName.Get(namingConvention.Number, Xmlns.My), material.Code),
                    new XElement(XName.Get(namingConvention.Area, Xmlns.My), material.Area),
                    new XElement(XName.Get(namingConvention.Name, Xmlns.My), material.Name),
                    new XElement(XName.Get(namingConvention.Selected, Xmlns.My), false.ToString().ToLower()),
                    new XElement(XName.Get(namingConvention.NumberField, Xmlns.My), 0),
                });
                container.Add(courseElement);
            }
        }

        protected virtual void PopulateSubObjects(XElement parent, IEnumerable<ContainerBranch> containers)
        {
            // Children are written in ascending Order, not in their order in SubNodes.
            var target = from c in containers
                         orderby c.Order
                         select c;

            foreach (var subContainer in target)
            {
                var containerElement = new XElement(XName.Get("SubObject", Xmlns.My), new object[]
                {
                    new XElement(XName.Get("SubObjectName", Xmlns.My), subContainer.Name),
                    new XElement(XName.Get("SubObjectGUID", Xmlns.My), subContainer.UniqueId)
                });

                // Only material children become courses here; any container children of a
                // sub-object are not written.
                var subContainerMaterials = subContainer.SubNodes.OfType<MaterialBranch>();
                PopulateCourses(containerElement, subContainerMaterials, new InfoPathSubObjectCoursesNamingConvention());

                parent.Add(containerElement);
            }
        }

        protected virtual void PopulateAreaObjects(XElement parent, IEnumerable<ContainerBranch> containers)
        {
            var areaObjects = new XElement(XName.Get("AreaObjects", Xmlns.My));
            parent.Add(areaObjects);

            var target = from c in containers
                         orderby c.Order
                         select c;

            foreach (var areaContainer in target)
            {
                var containerElement = new XElement(XName.Get("Object", Xmlns.My), new object[]
                {
                    new XElement(XName.Get("ObjectName", Xmlns.My), areaContainer.Name),
                    new XElement(XName.Get("ObjectGUID", Xmlns.My), areaContainer.UniqueId)
                });

                var objectMaterials = areaContainer.SubNodes.OfType<MaterialBranch>();
                PopulateCourses(containerElement, objectMaterials, new InfoPathObjectCoursesNamingConvention());

                // An object's container children become its SubObject elements, written after its
                // course list.
                var subContainers = areaContainer.SubNodes.OfType<ContainerBranch>();
                PopulateSubObjects(containerElement, subContainers);

                areaObjects.Add(containerElement);
            }
        }

        protected virtual void PopulateCatalogueAreas(XElement parent, IEnumerable<ContainerBranch> containers)
        {
            var areaElement = new XElement(XName.Get("CatalogAreas", Xmlns.My));
            parent.Add(areaElement);

            var target = from c in containers
                         orderby c.Order
                         select c;

            foreach (var container in target)
            {
                var area = new XElement(XName.Get("Area", Xmlns.My));

                // Cast requires every child of an area to be a container branch; a material
                // directly under an area makes the enumeration throw an InvalidCastException.
                var areaContainer = container.SubNodes.Cast<ContainerBranch>();
                PopulateAreaObjects(area, areaContainer);

                // AreaName and AreaGUID are added after the area objects, so they follow
                // AreaObjects in the output; reading finds them by name, so their position does
                // not matter.
                area.Add(new object[]
                {
                    new XElement(XName.Get("AreaName", Xmlns.My), container.Name),
                    new XElement(XName.Get("AreaGUID", Xmlns.My), container.UniqueId),
                });
                areaElement.Add(area);
            }
        }

        protected virtual XDocument CreateInfoPathDocument(ContainerBranch[] catalogue, int deepness)
        {
            var root = CreateRootElement();
            // A single container with depth 3 or 4 is taken as the catalogue root: its children
            // become the areas and its name and GUID are written. For example, one root holding
            // areas that hold objects (depth 3) gives a root with areas, while two top-level
            // containers of depth 3 are each written as an area.
            if (catalogue.Length == 1 && deepness >= 3 && deepness <= 4)
            {
                var areaContainers = catalogue[0].SubNodes.Cast<ContainerBranch>();
                PopulateCatalogueAreas(root, areaContainers);
                AppendRootElementToCatalogue(root, catalogue[0]);
            }
            else
            {
                // Otherwise each top-level container is written as an area and the root fields
                // stay empty.
                PopulateCatalogueAreas(root, catalogue);
                AppendRootElementToCatalogue(root, null);
            }

            return new XDocument(
                new XDeclaration("1.0", "UTF-8", "yes"),
                CreateMsoInfoPathSolutionProcessingInstruction(),
                CreateMsoApplicationProcessingInstruction(),
                root);
        }
        #endregion

        #region ICatalogueSerializer members
        /// <summary>
        /// The depth checks run before anything is written, so an invalid catalogue leaves the
        /// stream untouched; the stream is left open after saving.
        /// </summary>
        public virtual void Serialize(ContainerBranch[] catalogue, System.IO.Stream stream)
        {
            if (catalogue == null)
                throw new ArgumentNullException("catalogue");

            if (stream == null)
                throw new ArgumentNullException("stream");

            if (catalogue.Length == 0)
                throw new ArgumentException("catalogue array is empty");

            var catalogueDeepness = DetermineCatalogueDeepness(catalogue);
            // Depth here counts container levels only: 2 means areas holding objects, and 4 means
            // a root, areas, objects and sub-objects.
            if (catalogueDeepness > 4 || catalogueDeepness < 2)
                throw new System.InvalidOperationException("Catalogue containers deepness should be between 2 and 4. Current: " + catalogueDeepness);

            // At depth 4 only a single top-level container can be treated as the root, because
            // areas can go no deeper than objects and sub-objects.
            if (catalogueDeepness == 4)
            {
                if (catalogue.Length > 1)
                    throw new System.InvalidOperationException("Catalogue with 4 levels of containers should contain single root container");
            }

            var document = CreateInfoPathDocument(catalogue, catalogueDeepness);
            document.Save(stream);
        }

        /// <summary>
        /// The catalogue's checksum is taken from the raw stream bytes, and its timestamp is the
        /// zero-tick UTC DateTime.
        /// </summary>
        public virtual Catalogue Deserialize(System.IO.Stream stream)
        {
            // EnsureCanSeek may replace the stream through its ref parameter; when it returns
            // true, the stream now held is disposed in the finally block.
            var streamDispose = StreamUtils.EnsureCanSeek(ref stream);
            try
            {
                // The hash is computed before the XML is read, so it covers the document exactly
                // as received.
                string checksum = ChecksumComputer.ComputeBase64EncodedHash(stream);
                XDocument document;
                // DTDs are prohibited and no resolver is set, so a document containing a DTD makes
                // loading throw instead of being processed; whitespace-only text nodes are
                // dropped.
                var readerSettings = new XmlReaderSettings
                {
                    DtdProcessing = DtdProcessing.Prohibit,
                    XmlResolver = null,
                    IgnoreWhitespace = true
                };
                using (var reader = XmlReader.Create(stream, readerSettings))
                    document = XDocument.Load(reader);
                var element = document.Element(XName.Get("CoursesCatalog", Xmlns.My));
                if (element == null)
                    throw new InvalidOperationException("Invalid xml format. Root node should be my:CoursesCatalog");

                var areasParent = element.Element(XName.Get("CatalogAreas", Xmlns.My));
                if (areasParent == null)
                    throw new InvalidOperationException("Invalid xml format. Root node should contain my:CatalogAreas");

                var root = ParseRootNode(element);

                var areaElements = areasParent.Elements(XName.Get("Area", Xmlns.My));
                var areas = ParseAreas(areaElements, root);

                // areas is either the one-element array wrapping the parsed root or the flat list
                // of areas, depending on whether ParseRootNode found a valid name and GUID.
                return new SimpleCatalogue(checksum, new DateTime(0L, DateTimeKind.Utc), areas);
            }
            finally
            {
                if (streamDispose)
                    stream.Dispose();
            }
        }
        #endregion
    }
}
