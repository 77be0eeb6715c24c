/*
 * Wraps an existing course so its topics and questions can be merged into a new package at a new
 * version. Every package file under "/topics" is read once, at construction, as a topic stub and
 * wrapped as a topic bound to this facade.
 */
using System.Collections.Generic;
using System.Linq;
using Calvanex.Courses.Stubs;

namespace Calvanex.Courses.Aggregation
{
    public class AggregatableCourseFacade : AggregatableFacade
    {
        private IList<AggregatableTopic> _topics;

        public AggregatableCourseFacade(ICourseFacade realFacade, int newVersion, double percent)
            : base(newVersion)
        {
            this.RealFacade = realFacade;
            this.Percent = percent;
            // Only PackageFile members are taken, so subdirectories under /topics are skipped. The
            // list is built eagerly, so later changes to the source directory are not seen.
            this._topics = realFacade.CourseDirectory.GetDirectory("/topics").Members.OfType<Package.PackageFile>()
                .Select(f => new AggregatableCourseTopic(this, f.AsObject<TopicStub>()))
                .ToList<AggregatableTopic>();
        }

        public double Percent { get; private set; }
        
        public override IList<AggregatableTopic> NewTopics { get { return _topics; } }
        public ICourseFacade RealFacade { get; private set; }
    }
}
