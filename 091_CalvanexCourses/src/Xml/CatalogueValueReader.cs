/*
 * Reads typed values from the child elements and attributes of catalogue XML, with element names
 * always qualified by the namespace given to the constructor and attribute names left unqualified.
 * The general readers for GUID, string, bool and child element return a fallback such as
 * Guid.Empty, null, false or a fresh random GUID instead of failing when a value is absent or
 * unparsable. The chain variants try several names in turn. The catalogue-specific methods at the
 * end pair a course field name with its sub-course counterpart, so one call serves both kinds of
 * course element.
 */
using System;
using System.Xml.Linq;
using System.Linq;

namespace Calvanex.Courses.Xml
{
    public class CatalogueValueReader
    {
        #region properties

        /// <summary>
        /// Namespace URI applied to every element name looked up here; attribute lookups ignore it.
        /// </summary>
        public string My { get; private set; }

        #endregion

        #region constructors

        public CatalogueValueReader(string my)
        {
            My = my;
        }

        #endregion

        #region methods

        public Guid GuidOrDefault(XElement element, string name)
        {
            // Text nodes are gathered across all matching children, so more than one text node
            // among them makes SingleOrDefault throw, while an element that is empty or holds only
            // child elements gives Guid.Empty.
            var xv = element.Elements(XName.Get(name, My)).Nodes().SingleOrDefault(n => n is XText);
            if (xv == null)
                return Guid.Empty;

            Guid v;
            if (Guid.TryParse(xv.ToString(), out v))
                return v;

            return Guid.Empty;
        }

        public Guid GuidOrDefault(XElement element)
        {
            return GuidOrDefault(element, "Guid");
        }

        /// <summary>
        /// Throws FormatException whenever GuidOrDefault finds no parsable GUID; being virtual,
        /// subclasses can replace this failure behaviour.
        /// </summary>
        public virtual Guid GuidOrException(XElement element, string name)
        {
            Guid guid = GuidOrDefault(element, name);
            if (guid == Guid.Empty)
                throw new FormatException("Can't obtain guid from element");

            return guid;
        }

        /// <summary>
        /// Reads an unqualified attribute named Guid, unlike GuidOrDefault, which reads a
        /// namespaced child element.
        /// </summary>
        public Guid GuidAttrOrDefault(XElement element)
        {
            var xv = element.Attributes(XName.Get("Guid")).FirstOrDefault();
            if (xv == null)
                return Guid.Empty;

            Guid v;
            if (Guid.TryParse(xv.Value, out v))
                return v;

            return Guid.Empty;
        }

        /// <summary>
        /// Each call for a missing or unparsable value yields a different new GUID, so such ids are
        /// not stable across reads of the same document.
        /// </summary>
        public Guid GuidOrRandom(XElement element, string name)
        {
            Guid guid = GuidOrDefault(element, name);

            return guid == Guid.Empty ? Guid.NewGuid() : guid;
        }

        public Guid GuidOrRandom(XElement element)
        {
            Guid guid = GuidOrDefault(element);

            return guid == Guid.Empty ? Guid.NewGuid() : guid;
        }

        public Guid GuidAttrOrRandom(XElement element)
        {
            var guid = GuidAttrOrDefault(element);

            return guid == Guid.Empty ? Guid.NewGuid() : guid;
        }

        public XElement ElementOrNull(XElement element, string name)
        {
            return element.Elements(XName.Get(name, My)).FirstOrDefault();
        }

        public string StringOrNull(XElement element, string name)
        {
            var xv = element.Elements(XName.Get(name, My)).Nodes().SingleOrDefault(n => n is XText);
            if (xv == null)
                return null;

            return ((XText)xv).Value;
        }

        /// <summary>
        /// Returns the first child found, in the order the names are given; null only when none of
        /// the names matches.
        /// </summary>
        public XElement ElementOrNullChain(XElement element, params string[] names)
        {
            foreach (var name in names)
            {
                var xv = ElementOrNull(element, name);
                if (xv != null)
                    return xv;
            }

            return null;
        }

        /// <summary>
        /// Stops at the first name whose text is non-null, so a whitespace-only value under the
        /// first name still wins over a filled second name.
        /// </summary>
        public string StringOrNullChain(XElement element, params string[] names)
        {
            foreach (var name in names)
            {
                var xv = StringOrNull(element, name);
                if (xv != null)
                    return xv;
            }

            return null;
        }

        public string StringAttrOrNull(XElement element, string name)
        {
            var xv = element.Attributes(XName.Get(name)).FirstOrDefault();
            if (xv == null)
                return null;

            return xv.Value;
        }

        /// <summary>
        /// Only text that bool.TryParse reads as true returns true, so values such as 1 or yes, a
        /// missing element or unparsable text all give false.
        /// </summary>
        public bool BoolOrFalse(XElement element, string name)
        {
            var xv = element.Elements(XName.Get(name, My)).Nodes().SingleOrDefault(n => n is XText);
            bool res;

            return xv != null && bool.TryParse(xv.ToString(), out res) && res;
        }

        /// <summary>
        /// True as soon as any of the names holds a true value; false only after every name has
        /// been tried.
        /// </summary>
        public bool BoolOrFalseChain(XElement element, params string[] names)
        {
            foreach (var name in names)
                if (BoolOrFalse(element, name))
                    return true;

            return false;
        }

        /// <summary>
        /// Course elements carry isSelect and sub-course elements SubisSelect; either being true
        /// marks the element selected.
        /// </summary>
        public bool IsSelected(XElement element)
        {
            return BoolOrFalseChain(element, "isSelect", "SubisSelect");
        }

        public XElement CourseNameElement(XElement element)
        {
            return ElementOrNullChain(element, "CourseName", "SubCourseName");
        }

        public string CourseName(XElement element)
        {
            return StringOrNullChain(element, "CourseName", "SubCourseName");
        }

        public string AreaCode(XElement element)
        {
            // The value is returned untrimmed, unlike CourseNumber.
            return StringOrNullChain(element, "CurseArea", "SubCurseArea");
        }

        public XElement CourseNumberElement(XElement element)
        {
            return ElementOrNullChain(element, "CourseNumber", "SubCourseNumber");
        }

        /// <summary>
        /// Trims the first number found and maps empty text to null; e.g. "  K-12 " becomes "K-12",
        /// while "   " becomes null even if SubCourseNumber is filled, because the chain already
        /// stopped at the non-null first value.
        /// </summary>
        public string CourseNumber(XElement element)
        {
            string code = StringOrNullChain(element, "CourseNumber", "SubCourseNumber");
            if (code != null)
                code = code.Trim();

            if (String.IsNullOrEmpty(code))
                return null;

            return code;
        }

        #endregion
    }
}
