/*
 * Builds a course catalogue from an XML catalogue form and a temp course storage folder, then
 * checks which node each course lands under and what name it gets. StoreCourse writes one folder
 * per course code, holding an XML file whose curs element is the course title. MakeForm builds a
 * one-area form whose object lists one sub-object course and one course of its own, under area,
 * object and sub-object ids fixed for each test instance. Each test gets a new storage folder,
 * which Dispose removes.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Calvanex.Courses.Generation.Generators.Catalogue;
using Calvanex.Courses.Generation.InfoPath;
using Calvanex.Courses.Generation.Storage.FileSystem;
using Calvanex.Domain.Catalogue;
using Xunit;

namespace CoursesTests
{
    /// <summary>
    /// The course catalogue built by 034's generators from a customer's catalogue form and the
    /// courses of the course storage.
    /// </summary>
    public class CatalogueGenerationTests : IDisposable
    {
        private static readonly XNamespace My = CatalogueValueReader.XmlnsMy;
        /// <summary>
        /// StoreCourse writes the course file's root and title elements in this namespace.
        /// </summary>
        private static readonly XNamespace Course = "http://schemas.microsoft.com/office/infopath/2003/myXSD/2005-09-12T06:50:44";

        private readonly string _coursesStorage;

        private readonly Guid _area = Guid.NewGuid();
        private readonly Guid _object = Guid.NewGuid();
        private readonly Guid _subObject = Guid.NewGuid();

        public CatalogueGenerationTests()
        {
            Installation.Ensure();
            _coursesStorage = Path.Combine(Path.GetTempPath(), "calvanex-courses-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_coursesStorage);
        }

        public void Dispose()
        {
            // An IOException at teardown, such as from a file still held open, is swallowed so it
            // cannot fail a test that has already passed.
            try { Directory.Delete(_coursesStorage, true); } catch (IOException) { }
        }

        private void StoreCourse(string code, string title)
        {
            var directory = Path.Combine(_coursesStorage, code);
            Directory.CreateDirectory(directory);
            // The file goes to <storage>/<code>/<code>.xml, and its title starts with the code, as
            // in "W-1. Welding".
            new XDocument(new XElement(Course + "root", new XElement(Course + "curs", title)))
                .Save(Path.Combine(directory, code + ".xml"));
        }

        /// <summary>
        /// One area with one object, which lists a sub-object with its course and a course of its
        /// own.
        /// </summary>
        private XDocument MakeForm(string subCourse, string objectCourse, string objectCourseName)
        {
            // SubisSelect and isSelect are set to "true" for both courses, so both appear selected
            // in the form.
            return new XDocument(new XElement(My + "myFields",
                new XElement(My + "NameCoursesCatalog", "Catalogue"),
                new XElement(My + "RootGUID", Guid.NewGuid()),
                new XElement(My + "CatalogAreas", new XElement(My + "Area",
                    new XElement(My + "AreaName", "Safety"),
                    new XElement(My + "AreaGUID", _area),
                    new XElement(My + "AreaObjects", new XElement(My + "Object",
                        new XElement(My + "ObjectName", "Workshop"),
                        new XElement(My + "ObjectGUID", _object),
                        new XElement(My + "SubObject",
                            new XElement(My + "SubObjectName", "Welding bay"),
                            new XElement(My + "SubObjectGUID", _subObject),
                            new XElement(My + "SubObjectCourses", new XElement(My + "SubCourses",
                                new XElement(My + "SubisSelect", "true"),
                                new XElement(My + "SubCourseNumber", subCourse),
                                new XElement(My + "SubCourseName", "Welding")))),
                        new XElement(My + "ObjectCourses", new XElement(My + "Courses",
                            new XElement(My + "isSelect", "true"),
                            new XElement(My + "CourseNumber", objectCourse),
                            new XElement(My + "CourseName", objectCourseName)))))))));
        }

        [Fact]
        public void Courses_of_an_object_with_sub_objects_stand_in_the_object_and_the_sub_object()
        {
            StoreCourse("W-1", "W-1. Welding");
            StoreCourse("F-1", "F-1. Fire safety");
            var storage = new StorageInfo(_coursesStorage, _coursesStorage, _coursesStorage, false);

            var catalogue = new CatalogueDtoFactory(storage, true)
                .CreateCatalogue(MakeForm("W-1", "F-1", "Fire safety"), MaterialType.Course);

            var welding = storage.GetStorageCourseInfo("W-1").GetVersion();
            var fire = storage.GetStorageCourseInfo("F-1").GetVersion();
            // W-1, listed under the sub-object, belongs to the sub-object's id only, while F-1
            // belongs to the object's id. Assert.Single also checks each course has exactly one
            // membership.
            Assert.Equal(_subObject, Assert.Single(catalogue.MaterialMembership[welding]).CourseAreaNodeId);
            Assert.Equal(_object, Assert.Single(catalogue.MaterialMembership[fire]).CourseAreaNodeId);
        }

        [Fact]
        public void Course_title_with_an_ampersand_keeps_its_characters_in_the_catalogue()
        {
            // The angle brackets check that markup-like characters in a stored title survive as
            // text.
            StoreCourse("W.1", "W.1. Welding <basic>");
            StoreCourse("F.2", "F.2. Fire & safety");
            var storage = new StorageInfo(_coursesStorage, _coursesStorage, _coursesStorage, true);

            var courses = new CoursePrepareCatalogueAreaFactory(storage)
                .CreateMaterials(MakeForm("W.1", "F.2", "Fire & safety (old)"), 0);

            // The name is the stored title without its code prefix: "F.2. Fire & safety" gives
            // "Fire & safety". The form's "Fire & safety (old)" is not the name that results.
            Assert.Equal("Welding <basic>", courses.Single(c => c.Code == "W.1").Name);
            Assert.Equal("Fire & safety", courses.Single(c => c.Code == "F.2").Name);
        }
    }
}
