/*
 * Lists the prepared course packages named by selected course entries in a catalogue document,
 * pairing each with its source folder, destination file and whether its embedded packages can be
 * kept. It reads the catalogue with its own namespace constant and value helpers and searches
 * course entries at any depth. Package inclusion is decided by comparing the folders under each
 * course against the full set of selected codes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Calvanex.Courses.Xml
{
    public class PreparedCatalogueParser
    {
        private const string My = "http://schemas.microsoft.com/office/infopath/2003/myXSD/2008-04-01T08:46:06";

        private string _sourceDirectory;
        private string _ourputDirectory;

        public PreparedCatalogueParser(string sourceDirectory, string outputDirectory)
        {
            _sourceDirectory = sourceDirectory;
            _ourputDirectory = outputDirectory;
        }

        protected virtual string StringOrNull(XElement element, string name)
        {
            var xv = element.Elements(XName.Get(name, My)).Nodes().SingleOrDefault(n => n is XText);
            if (xv == null)
                return null;

            return xv.ToString();
        }

        protected virtual bool BoolOrFalse(XElement element, string name)
        {
            var xv = element.Elements(XName.Get(name, My)).Nodes().SingleOrDefault(n => n is XText);
            bool res;

            return xv != null && bool.TryParse(xv.ToString(), out res) && res;
        }

        protected virtual string GetCourseNumber(XElement element)
        {
            // The ?? operator falls back only on null, so a whitespace-only CourseNumber yields
            // null without trying SubCourseNumber.
            string code = StringOrNull(element, "CourseNumber") ?? StringOrNull(element, "SubCourseNumber");
            if (code != null)
                code = code.Trim();

            if (String.IsNullOrEmpty(code))
                return null;

            return code;
        }

        protected virtual bool IsSelected(XElement element)
        {
            return BoolOrFalse(element, "isSelect") || BoolOrFalse(element, "SubisSelect");
        }

        protected virtual bool EmbedScorm(HashSet<string> selectedCodes, string code)
        {
            // Looks in <source>/<code>.ecp/course/scorms/data; if that folder is absent the result
            // is false.
            DirectoryInfo scormsDir = new DirectoryInfo(Path.Combine(_sourceDirectory, code + ".ecp", "course", "scorms", "data"));
            if (!scormsDir.Exists)
                return false;

            // True when every subfolder is named after this course or another selected course;
            // e.g. for code C1 with folders C1 and C7 it is true only if C7 is selected, and an
            // empty folder gives true.
            return scormsDir.GetDirectories().All(d => d.Name.Equals(code) || selectedCodes.Contains(d.Name));
        }

        public virtual IEnumerable<PreparedCourseSaveProvider> Parse(string path)
        {
            var doc = XDocument.Load(path);
            // Sub-object courses come before object courses, both found at any depth.
            var courseElements = doc.Descendants(XName.Get("SubObjectCourses", My)).Elements(XName.Get("SubCourses", My))
                .Concat(doc.Descendants(XName.Get("ObjectCourses", My)).Elements(XName.Get("Courses", My)));
            // Lazy query, evaluated once to fill the set and again for the result, so a code
            // selected in several places yields one provider per place.
            var selectedCodes = from e in courseElements
                                where IsSelected(e)
                                let code = GetCourseNumber(e)
                                where !String.IsNullOrWhiteSpace(code)
                                select code;
            var codesCache = new HashSet<string>(selectedCodes);
            // Also lazy: the folder checks in EmbedScorm run only as the result is enumerated.
            return from c in selectedCodes
                   select new PreparedCourseSaveProvider(
                       Path.Combine(_sourceDirectory, c + ".ecp"),
                       Path.Combine(_ourputDirectory, c + ".ecp"),
                       EmbedScorm(codesCache, c));
        }
    }
}
