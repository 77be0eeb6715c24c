/*
 * Checks table and catalogue helpers through their output: sorting of in-memory table rows, the
 * text of the table options script, and which areas and materials show up in the two catalogue
 * tree builds.
 */
using System;
using System.Collections.Generic;
using Calvanex.Courses;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.UI.Helpers;
using Calvanex.UI.LearningCenter.Helpers;
using Calvanex.UI.ViewModels;
using ServiceStack.Text;
using Xunit;

namespace Calvanex.UI.Tests
{
    public class TableAndCatalogueTests
    {
        private class Row
        {
            public string Name { get; set; }
        }

        [Fact]
        public void Rows_in_memory_are_sorted_when_the_group_column_names_no_property()
        {
            var rows = new List<Row> { new Row { Name = "b" }, new Row { Name = "a" } };
            // GroupBy names a property that Row lacks, yet the rows are still expected to be
            // sorted by Name, so input "b","a" comes out as "a","b".
            var model = new TableViewModel { GroupBy = "Missing", SortColumn = "Name", SortAsc = true };

            var data = rows.GetTableData(model, r => r.Name);

            // Two total records, with the projected names in ascending order.
            Assert.Equal("{\"iTotalRecords\":2,\"aaData\":[\"a\",\"b\"]}", JsonSerializer.SerializeToString(data));
        }

        [Fact]
        public void Default_table_with_adding_writes_no_empty_page_size_or_adding_value()
        {
            // An AddingOptions object with none of its values set.
            var script = new TableOptions { Adding = new AddingOptions() }.ToString();

            Assert.DoesNotContain("pagingDefaultSize", script);
            // An unset paging size must not be written, and an adding object with nothing set must
            // still be written, as an empty object.
            Assert.Contains("adding:{}", script);
        }

        [Fact]
        public void Update_tree_keeps_the_child_areas_of_an_area_with_courses()
        {
            var parent = new CourseArea(Guid.NewGuid(), "Parent", 1, null);
            // Course A is in the parent area and course B in its child area, so the parent has
            // courses of its own as well as a child.
            var child = new CourseArea(Guid.NewGuid(), "Child", 1, parent);
            var courses = new[]
            {
                Tuple.Create("a.ecp", new CourseInfo(Guid.NewGuid(), 1, DateTime.Now, "A", "Course A", CourseSource.Commercial, CourseType.Course, new[] { new CourseAreaReference(parent, null, 1) })),
                Tuple.Create("b.ecp", new CourseInfo(Guid.NewGuid(), 1, DateTime.Now, "B", "Course B", CourseSource.Commercial, CourseType.Course, new[] { new CourseAreaReference(child, null, 1) })),
            };

            var tree = new CatalogueTreeBuilder().Build(courses, new Dictionary<Guid, Tuple<int, DateTime, string>>(), LockingPolicy.NoLocking);

            // The child area's course is expected in the tree even though its parent area also
            // holds a course.
            Assert.Contains("Course B", JsonSerializer.SerializeToString(tree));
        }

        [Fact]
        public void No_questions_tree_locks_a_course_without_tickets_or_scorms_and_a_normative_without_questions()
        {
            var area = new CatalogueNode { Name = "Area" };
            // A course with no tickets or SCORMs and a normative with no questions, both in the
            // same area.
            var materials = new Material[] { new Course { Name = "C", Category = area }, new Normative { Name = "N", Category = area } };

            var tree = JsonSerializer.SerializeToString(new CatalogueTreeBuilder().Build(materials, LockingPolicy.NoQuestions));

            // No node may serialize as unlocked, so under NoQuestions both materials are expected
            // to be locked.
            Assert.DoesNotContain("\"locked\":false", tree);
        }
    }
}
