/*
 * Reads typed values out of InfoPath XML elements whose children are qualified with the namespace
 * held in My. The single-value readers collect the text nodes of matching children and return a
 * default (empty Guid, null or false) when the value is missing or does not parse. The Chain
 * variants try several names in order, which lets course-level and Sub-prefixed field names share
 * one call. Default is a shared instance bound to XmlnsMy.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace Calvanex.Courses.Generation.InfoPath
{
    public class CatalogueValueReader
    {
        public const string XmlnsMy = "http://schemas.microsoft.com/office/infopath/2003/myXSD/2008-04-01T08:46:06"; 
        public static CatalogueValueReader Default { get; private set; }
        static CatalogueValueReader()
        {
            Default = new CatalogueValueReader(XmlnsMy);
        }

        public CatalogueValueReader(string my)
        {
            My = my;
        }

        public string My { get; private set; }

        public Guid GuidOrDefault(XElement element, string name)
        {
            // SingleOrDefault throws InvalidOperationException when the matching children hold
            // more than one text node between them; child elements and attributes are ignored.
            var node = element.Elements(XName.Get(name, My)).Nodes().SingleOrDefault(n => n is XText);
            if (node == null)
            {
                return default(Guid);
            }

            Guid guid;
            // A parse failure and a missing node both give default(Guid), so callers cannot tell
            // them apart.
            return Guid.TryParse(node.ToString(), out guid) ? guid : default(Guid);
        }

        public Guid GuidOrDefault(XElement element)
        {
            return GuidOrDefault(element, "Guid");
        }

        public virtual Guid GuidOrException(XElement element, string name)
        {
            var guid = GuidOrDefault(element, name); 
            // A missing, unparsable or default-valued Guid all lead to this exception.
            if (guid == default(Guid))
            {
                throw new FormatException("Can't obtain guid from element");
            }
            return guid; 
        }

        public Guid GuidAttrOrDefault(XElement element)
        {
            // Unlike the child-element readers, this looks for a Guid attribute with no namespace.
            var attr = element.Attributes(XName.Get("Guid")).FirstOrDefault();
            if (attr == null)
            {
                return default(Guid);
            }
            Guid guid;
            return Guid.TryParse(attr.Value, out guid) ? guid : default(Guid);    
        }

        public Guid GuidOrRandom(XElement element, string name)
        {
            var guid = GuidOrDefault(element, name);
            // A fresh Guid is created on each call, so two calls on an element without a usable
            // Guid give two different values.
            return guid != default(Guid) ? guid : Guid.NewGuid();    
        }

        public Guid GuidOrRandom(XElement element)
        {
            var guid = GuidOrDefault(element);
            return guid != default(Guid) ? guid : Guid.NewGuid();
        }

        public Guid GuidAttrOrRandom(XElement element)
        {
            var guid = GuidAttrOrDefault(element);
            return guid != default(Guid) ? guid : Guid.NewGuid();
        }

        public XElement ElementOrNull(XElement element, string name)
        {
            return element.Elements(XName.Get(name, My)).FirstOrDefault();
        }

        public string StringOrNull(XElement element, string name)
        {
            var node = element.Elements(XName.Get(name, My)).Nodes().SingleOrDefault(n => n is XText);
            // Value is used rather than ToString, so entities come back unescaped; a child holding
            // only element content gives null.
            return node == null ? null : ((XText)node).Value;
        }

        public XElement ElementOrNullChain(XElement element, params string[] names)
        {
            // Names are tried in order, and the first hit wins even if a later name is also
            // present.
            foreach (var name in names)
            {
                var el = ElementOrNull(element, name);
                if (el != null)
                {
                    return el;
                }
            }
            return null;
        }

        public string StringOrNullChain(XElement element, params string[] names)
        {
            foreach (var name in names)
            {
                var el = StringOrNull(element, name);
                if (el != null)
                {
                    return el;
                }
            }
            return null;
        }

        public string StringAttrOrNull(XElement element, string name)
        {
            var node = element.Attributes(XName.Get(name)).FirstOrDefault();
            return node == null ? null : node.Value;
        }

        public bool BoolOrFalse(XElement element, string name)
        {
            var node = element.Elements(XName.Get(name, My)).Nodes().SingleOrDefault(n => n is XText);
            bool result;
            // Boolean.TryParse accepts "true" and "false" case-insensitively; anything else,
            // including a missing node, gives false.
            return node != null && Boolean.TryParse(node.ToString(), out result) && result;
        }

        public bool BoolOrFalseChain(XElement element, params string[] names)
        {
            // Returns true as soon as any name reads true; false requires every name to be
            // missing, unparsable or false.
            foreach (var name in names) 
            {
                if (BoolOrFalse(element, name))
                {
                    return true;
                }
            }
            return false;
        }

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
            return StringOrNullChain(element, "CurseArea", "SubCurseArea");
        }

        public XElement CourseNumberElement(XElement element)
        {
            return ElementOrNullChain(element, "CourseNumber", "SubCourseNumber"); 
        }

        public string CourseNumber(XElement element)
        {
            // Trimmed so that "  12 " becomes "12"; a missing or whitespace-only number becomes
            // null.
            var course = StringOrNullChain(element, "CourseNumber", "SubCourseNumber"); 
            if (course != null)
            {
                course = course.Trim();
            }
            
            if (string.IsNullOrEmpty(course))
            {
                return null;
            }

            return course;
        }
    }
}
