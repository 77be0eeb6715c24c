/*
 * Collects existing courses to aggregate into one test that is named and versioned here. Every
 * added facade gets the test's version as the target version its image links are rewritten to,
 * plus its own percent.
 */
using System;
using System.Collections.Generic;
using Calvanex.Courses.Stubs;
using Calvanex.Courses.Tickets;
using Calvanex.Courses.Xml;

namespace Calvanex.Courses.Aggregation
{
    public class CourseBasedTest
    {
        public CourseBasedTest(string name, int version)
        {
            Facades = new List<AggregatableCourseFacade>();
            Name = name;
            Version = version;
        }

        public string Name { get; private set; }
        public int Version { get; private set; }
        public IList<AggregatableCourseFacade> Facades { get; private set; }
        

        public AggregatableCourseFacade AddFacade(ICourseFacade realFacade, double percent)
        {
            // Each call creates a new wrapper, so adding the same course twice gives two facades
            // with separate topics and question ids.
            var facade = new AggregatableCourseFacade(realFacade, Version, percent);
            Facades.Add(facade);
            return facade;
        }
    }
}
