/*
 * Describes a test built from several existing courses. Each AddFacade call wraps one course with
 * its share percent and appends it to Facades. Every facade gets the test's Version as its
 * NewVersion, so the remapped image links of all courses use that same version.
 */
using System;
using System.Collections.Generic;
using Calvanex.Courses;

namespace Calvanex.Courses.Generation.Aggregation
{
    public class CourseBasedTest
    {
        public CourseBasedTest(string name, Guid id, int version, CourseAreaReference parentNode)
        {
            this.Name = name;
            this.Id = id;
            this.Version = version;
            this.ParentNode = parentNode;
            this.Facades = new List<AggregatableCourseFacade>();
        }

        public Guid Id { get; private set; }

        public string Name { get; private set; }

        public int Version { get; private set; }

        public CourseAreaReference ParentNode { get; private set; }

        public IList<AggregatableCourseFacade> Facades { get; private set; }

        public AggregatableCourseFacade AddFacade(ICourseFacade realFacade, double percent)
        {
            var facade = new AggregatableCourseFacade(realFacade, this.Version, percent);
            this.Facades.Add(facade);
            return facade;
        }
    }
}
