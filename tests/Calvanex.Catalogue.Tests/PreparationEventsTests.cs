/*
 * Builds a throwaway node with its own schema of bare profile, profile-course and additional-event
 * tables, then runs DisconnectedActualizeEventsService against it and checks the event link rows
 * that remain. The constructor registers the node, creates the schema and wires the service over a
 * course repository bound to that node. AddCourse puts a turned-on course into the catalogue
 * tables, and the test links a profile to it by its Guid. Dispose restores the JSON setting and
 * drops the schema with everything in it. The two nested providers give the service one required
 * preparation theme and no training themes, whatever the course.
 */
using System;
using System.Collections.Generic;
using Calvanex.Core;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.OrmLite;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue;
using Calvanex.Domain.Catalogue.OrmLite.Repositories;
using Calvanex.Domain.Common.Nodes;
using Calvanex.Domain.Exam.Entities;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using ServiceStack.OrmLite;
using ServiceStack.Text;
using Xunit;
using Schema = Calvanex.Domain.Catalogue.OrmLite.Schema;

namespace Calvanex.Catalogue.Tests
{
    /// <summary>
    /// The preparation confirmation events that DisconnectedActualizeEventsService keeps for a
    /// course on a node's schema, and the profiles (with automatic creation) linked to them.
    /// </summary>
    public class PreparationEventsTests : IClassFixture<Database>, IDisposable
    {
        private readonly Database _db;
        private readonly LocalNode _node;
        private readonly string _nodeSchema;
        private readonly DisconnectedActualizeEventsService _service;
        // The service turns ServiceStack's global IncludeTypeInfo on; it is put back after each
        // test so that the other test classes of this process read their JSON as before.
        private readonly bool _includeTypeInfo = JsConfig.IncludeTypeInfo;

        public PreparationEventsTests(Database db)
        {
            _db = db;
            var nodes = new OrmLiteNodeRepository(db.Create());
            // Eight hex characters of a new Guid make the node name, and so its schema, unique.
            // Test runs that share the Database fixture therefore never meet each other's rows.
            _node = new LocalNode(Guid.NewGuid(), "events" + Guid.NewGuid().ToString("N").Substring(0, 8));
            nodes.Add(_node);
            // The same derived name is used to create the schema, for every query the test makes
            // and for the DROP in Dispose.
            _nodeSchema = PostgreSqlService.GetSchemaNameByForDefaultModule(_node.Name);
            // The tables hold only the columns the test writes or reads. Renaming a column here or
            // in the inserts below breaks the test.
            db.Scalar($@"CREATE SCHEMA ""{_nodeSchema}"";
CREATE TABLE ""{_nodeSchema}"".profile (id INTEGER PRIMARY KEY, autoprerareaditionaleventscreation BOOLEAN NOT NULL);
CREATE TABLE ""{_nodeSchema}"".profilecourse (profileid INTEGER NOT NULL, materialid UUID NOT NULL);
CREATE TABLE ""{_nodeSchema}"".additionalevent (id SERIAL PRIMARY KEY, type TEXT, name TEXT, jsonsettings TEXT);
CREATE TABLE ""{_nodeSchema}"".additionalevent___profile (additionaleventid INTEGER NOT NULL, profileid INTEGER NOT NULL);");
            // The same file repository goes to the course repository and to the service, so both
            // see one set of course files.
            var files = new FileCoursesRepository(null, System.IO.Path.GetTempPath());
            var courses = new OrmLiteCourseRepository(new NodeData(_node.Id, _node.Name, "label"), db.Create(), files, nodes);
            // Each collaborator gets its own factory from db.Create() rather than sharing one
            // connection.
            _service = new DisconnectedActualizeEventsService(db.Create(), new RequiredThemeProvider(), new NoTrainingThemesProvider(), courses, nodes, files);
        }

        public void Dispose()
        {
            JsConfig.IncludeTypeInfo = _includeTypeInfo;
            // CASCADE drops the tables together with the schema. Without it PostgreSQL refuses to
            // drop a schema that is not empty.
            _db.Scalar($@"DROP SCHEMA ""{_nodeSchema}"" CASCADE");
        }

        /// <summary>
        /// Inserts the material, its branch and its active-on-node row in one connection, and
        /// returns the material's Guid. The test uses that Guid as the course identity in
        /// profilecourse and in the event's JSON settings.
        /// </summary>
        private Guid AddCourse(string code)
        {
            using (var db = _db.Create().OpenDbConnection())
            {
                var material = new Schema.Material
                {
                    MaterialId = Guid.NewGuid(), MaterialType = MaterialType.Course, Version = 1, Checksum = "c", DateIssued = new DateTime(2024, 1, 1),
                    UploadDate = new DateTime(2024, 1, 2), Code = code, Name = "Course " + code, CourseSource = CourseSource.Commercial,
                    FileName = code + Guid.NewGuid().ToString("N") + ".ecp", CourseQuestionsCount = 10, CourseTicketsCount = 3,
                    CourseHasScorms = false, CourseHasDocuments = true
                };
                db.Insert(material);
                // The numeric id is read back after the insert because the active-material row
                // below refers to it as ConcreteMaterialId, next to the Guid.
                material.Id = (int)db.GetLastInsertId();
                db.Insert(new Schema.Branch { UniqueId = material.MaterialId, Name = material.Name, Type = BranchType.MaterialBranch, CatalogueType = MaterialType.Course, Origin = CourseSource.Commercial });
                // The course is turned on and tied to this test's node only.
                db.Insert(new Schema.ActiveMaterialOnNode { MaterialUniqueId = material.MaterialId, ConcreteMaterialId = material.Id, NodeId = _node.Id, CatalogueType = MaterialType.Course, IsTurnedOn = true });
                return material.MaterialId;
            }
        }

        [Fact]
        public void Profile_LinkedToTheEventOfAnotherCourse_IsLinkedToTheEventOfTheCourseActualized()
        {
            // Profile 1 belongs to both courses and is already linked to the first course's event.
            // Actualizing the second course must add one event, link profile 1 to it and keep the
            // old link.
            var first = AddCourse("PA1");
            var second = AddCourse("PB1");
            // The doubled braces in the interpolated string produce the literal braces of the
            // JSON. RETURNING id hands back the serial id of the new event, which Convert turns
            // from Scalar's object into an int.
            var firstEvent = Convert.ToInt32(_db.Scalar($@"INSERT INTO ""{_nodeSchema}"".profile VALUES (1, true);
INSERT INTO ""{_nodeSchema}"".profilecourse VALUES (1, '{first}'), (1, '{second}');
INSERT INTO ""{_nodeSchema}"".additionalevent (type, name, jsonsettings)
VALUES ('RequiredPreparationConfirmation', 'PA1', '{{""IsTraining"":false,""PrepareMaterialId"":""{first}""}}') RETURNING id;"));
            _db.Scalar($@"INSERT INTO ""{_nodeSchema}"".additionalevent___profile VALUES ({firstEvent}, 1);");

            // The call for the second course must return exactly one item.
            Assert.Single(_service.UpdateAdditionalEventsUsingSelfConnection(second, _node.Name));

            // The new event is picked as the row whose id differs from the first event.
            var secondEvent = Convert.ToInt32(_db.Scalar($@"SELECT id FROM ""{_nodeSchema}"".additionalevent WHERE id <> {firstEvent}"));
            Assert.Equal(1L, Convert.ToInt64(_db.Scalar($@"SELECT count(*) FROM ""{_nodeSchema}"".additionalevent___profile WHERE additionaleventid = {secondEvent} AND profileid = 1")));
            // The profile's link to the first course's event must survive the actualization of the
            // other course.
            Assert.Equal(1L, Convert.ToInt64(_db.Scalar($@"SELECT count(*) FROM ""{_nodeSchema}"".additionalevent___profile WHERE additionaleventid = {firstEvent} AND profileid = 1")));
        }

        /// <summary>
        /// Returns the same single theme for every course: fixed theme and module ids, one
        /// instruction module, no training modules, and IsNotRequireToPasse false.
        /// </summary>
        private class RequiredThemeProvider : IMaterialThemesProvider<PrepareCourseMaterialTheme>
        {
            public IEnumerable<PrepareCourseMaterialTheme> GetFrom(Course course)
            {
                return new[]
                {
                    new PrepareCourseMaterialTheme
                    {
                        ThemeId = new Guid("6f1d6a55-0c7e-4b8e-9d0e-2a7d3c1b9e01"),
                        InstructionModules = new List<PrepareThemeInstructionModule> { new PrepareThemeInstructionModule { InstructionModuleId = new Guid("0b8f2c1e-5a4d-4c3b-8e7f-1d2c3b4a5e01"), Link = "1/1/doc" } },
                        TrainingModules = new List<PrepareTrainingMaterialTheme>(),
                        IsNotRequireToPasse = false
                    }
                };
            }
        }

        /// <summary>
        /// An empty array for every course, so no training themes reach the service.
        /// </summary>
        private class NoTrainingThemesProvider : IMaterialThemesProvider<PrepareTrainingMaterialTheme>
        {
            public IEnumerable<PrepareTrainingMaterialTheme> GetFrom(Course course)
            {
                return new PrepareTrainingMaterialTheme[0];
            }
        }
    }
}
