/*
 * Checks OrmLiteCourseRepository's queries against rows written directly into the catalogue
 * tables. The class shares one Database, and so one schema, across all its tests. Each test
 * instance registers two fresh nodes and binds the repository to the first, so node-filtered
 * queries see only that instance's rows. AddCourse inserts a material, its branch and its
 * active-on-node row, and returns the material id. The tests read courses back by id, origin,
 * code, filter and material ids, and also switch, delete and count down tickets.
 */
using System;
using System.Linq;
using Calvanex.Core;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.OrmLite;
using Calvanex.Domain.Catalogue.OrmLite.Repositories;
using Calvanex.Domain.Common.Nodes;
using JALNOTIX.Core;
using ServiceStack.OrmLite;
using Xunit;
using Schema = Calvanex.Domain.Catalogue.OrmLite.Schema;

namespace Calvanex.Catalogue.Tests
{
    /// <summary>
    /// The courses of a node's catalogue through OrmLiteCourseRepository: its SQL over materials,
    /// branches and the node's active materials, with enum values and id lists as parameters.
    /// The rows are written as the catalogue manager writes them (a material, its branch and its
    /// state on a node).
    /// </summary>
    public class CourseRepositoryTests : IClassFixture<Database>
    {
        private readonly Database _db;
        private readonly LocalNode _node;
        private readonly LocalNode _otherNode;
        private readonly OrmLiteCourseRepository _courses;

        public CourseRepositoryTests(Database db)
        {
            _db = db;
            var nodes = new OrmLiteNodeRepository(db.Create());
            _node = new LocalNode(Guid.NewGuid(), "courses" + Guid.NewGuid().ToString("N").Substring(0, 8));
            _otherNode = new LocalNode(Guid.NewGuid(), "other" + Guid.NewGuid().ToString("N").Substring(0, 8));
            nodes.Add(_node);
            nodes.Add(_otherNode);
            // Course files are looked up under the temp folder. The first argument is passed as
            // null.
            var files = new FileCoursesRepository(null, System.IO.Path.GetTempPath());
            // The repository works for _node only; courses active on _otherNode must not appear
            // through it.
            _courses = new OrmLiteCourseRepository(new NodeData(_node.Id, _node.Name, "label"), db.Create(), files, nodes);
        }

        /// <summary>
        /// By default a course is of type Course with 3 tickets.
        /// </summary>
        private int AddCourse(string code, CourseSource origin, Guid nodeId, MaterialType type = MaterialType.Course, int tickets = 3)
        {
            using (var db = _db.Create().OpenDbConnection())
            {
                // A commercial material has no creator node. User materials are credited to _node
                // even when nodeId names another node.
                var material = new Schema.Material
                {
                    MaterialId = Guid.NewGuid(), MaterialType = type, Version = 1, Checksum = "c", DateIssued = new DateTime(2024, 1, 1),
                    UploadDate = new DateTime(2024, 1, 2), Code = code, Name = "Course " + code, CourseSource = origin,
                    FileName = code + Guid.NewGuid().ToString("N") + ".ecp", CourseQuestionsCount = 10, CourseTicketsCount = tickets,
                    CourseHasScorms = false, CourseHasDocuments = true, UserCourseCreatorNodeId = origin == CourseSource.Commercial ? (Guid?)null : _node.Id
                };
                db.Insert(material);
                // The generated id is read back so the active-on-node row can point at this
                // concrete material.
                material.Id = (int)db.GetLastInsertId();
                // The branch is linked through the material's Guid and carries the allowed
                // mistakes count of 2 that GetById reports.
                db.Insert(new Schema.Branch { UniqueId = material.MaterialId, Name = material.Name, Type = BranchType.MaterialBranch, CatalogueType = type, Origin = origin, UserMaterialBranchAllowedMistakesCount = 2 });
                // This row decides which node sees the material, and it starts switched on.
                db.Insert(new Schema.ActiveMaterialOnNode { MaterialUniqueId = material.MaterialId, ConcreteMaterialId = material.Id, NodeId = nodeId, CatalogueType = type, IsTurnedOn = true });
                return material.Id;
            }
        }

        [Fact]
        public void Courses_AreReadByIdOriginCodeAndIds()
        {
            var commercial = AddCourse("C1", CourseSource.Commercial, _node.Id);
            var created = AddCourse("U1", CourseSource.CreatedByUser, _node.Id);
            var generated = AddCourse("G1", CourseSource.GeneratedByUser, _node.Id);
            AddCourse("N1", CourseSource.Commercial, _node.Id, MaterialType.Normative);
            AddCourse("X1", CourseSource.Commercial, _otherNode.Id);

            // N1 is left out because it is Normative, and X1 because it is active only on the
            // other node.
            Assert.Equal(new[] { commercial, created, generated }, _courses.GetAll().Select(c => c.Id).OrderBy(i => i));

            var course = _courses.GetById(commercial);
            Assert.Equal("C1", course.Code);
            Assert.Equal(CourseSource.Commercial, course.CourseSource);
            Assert.Equal(3, course.TicketsCount);
            Assert.Equal(2, course.AllowedMistakesCount);
            Assert.IsType<Course>(course);

            Assert.Equal(new[] { commercial }, _courses.GetByOrigin(CourseSource.Commercial).Select(c => c.Id));
            // Personal covers both courses created by a user and courses generated by a user.
            Assert.Equal(new[] { created, generated }, _courses.GetByOrigin(CourseSource.Personal).Select(c => c.Id).OrderBy(i => i));
            Assert.Equal(new[] { created }, _courses.GetByCode("U1", CourseSource.Personal).Select(c => c.Id));
            // X1 exists in the tables but not on this node, so even CourseSource.Any finds
            // nothing.
            Assert.Empty(_courses.GetByCode("X1", CourseSource.Any));
            // GetMany accepts the integer ids here and the material Guid on the next line.
            Assert.Equal(new[] { commercial, generated }, _courses.GetMany(commercial, generated).Select(c => c.Id).OrderBy(i => i));
            Assert.Equal(new[] { created }, _courses.GetMany(_courses.GetById(created).MaterialId).Select(c => c.Id));
        }

        [Fact]
        public void Courses_FoundByFilterOrMaterialIds_CarryTheirCountsAndKind()
        {
            var commercial = AddCourse("F1", CourseSource.Commercial, _node.Id);
            var created = AddCourse("F2", CourseSource.CreatedByUser, _node.Id, tickets: 5);

            // The filter "F1" matches only one course on this node.
            var byFilter = _courses.GetAll("F1").Single();
            Assert.Equal(commercial, byFilter.Id);
            Assert.Equal(3, byFilter.TicketsCount);
            Assert.Equal(10, byFilter.QuestionsCount);
            Assert.True(byFilter.HasDocuments);

            // A null filter returns every course on the node, and the user-created one comes back
            // as a UserCourse with its own ticket count.
            var userCourse = _courses.GetAll(null).Single(c => c.Id == created);
            Assert.IsAssignableFrom<UserCourse>(userCourse);
            Assert.Equal(5, userCourse.TicketsCount);

            var materialIds = new[] { commercial, created }.Select(id => _courses.GetById(id).MaterialId).ToList();
            // Material Guids map back to the same courses, with the counts taken from the material
            // rows.
            var byIds = _courses.GetCoursesByMaterialIds(materialIds).OrderBy(c => c.Id).ToList();
            Assert.Equal(new[] { commercial, created }, byIds.Select(c => c.Id));
            Assert.Equal(new[] { 3, 5 }, byIds.Select(c => c.TicketsCount));
            Assert.Equal(new[] { 10, 10 }, byIds.Select(c => c.QuestionsCount));
        }

        [Fact]
        public void Courses_AreSwitchedOffAndOn_AndRemovedFromTheNode()
        {
            var id = AddCourse("S1", CourseSource.Commercial, _node.Id);

            // A switched-off course disappears from GetByCode, and switching it on brings it back.
            _courses.Switch(id, false);
            Assert.Empty(_courses.GetByCode("S1", CourseSource.Any));
            _courses.Switch(id, true);
            Assert.Single(_courses.GetByCode("S1", CourseSource.Any));

            _courses.DeleteById(id);
            Assert.Null(_courses.GetById(id));
            // DeleteById removes the course from the node only; its materials row remains.
            Assert.Equal(1L, Convert.ToInt64(_db.Scalar("SELECT count(*) FROM materials WHERE id = " + id)));
            // Switching an id that is on no node throws.
            Assert.Throws<InvalidOperationException>(() => _courses.Switch(-1, true));
        }

        [Fact]
        public void Tickets_OfAUserCourse_AreCountedDownNotBelowZero()
        {
            var id = AddCourse("T1", CourseSource.CreatedByUser, _node.Id, tickets: 1);
            var course = (UserCourse)_courses.GetById(id);

            // With one ticket, the first decrement succeeds and reaches 0. The second reports
            // false and the count stays at 0.
            Assert.True(_courses.DecrementTicketsCount(course));
            Assert.False(_courses.DecrementTicketsCount(course));
            Assert.Equal(0, _courses.GetById(id).TicketsCount);
        }
    }
}
