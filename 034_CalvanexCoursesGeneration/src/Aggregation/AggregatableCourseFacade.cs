/*
 * Wraps an existing course so its topics and questions can be issued again under new ids and a new
 * version. The constructor reads each PackageFile directly under the course's "/topics" directory
 * as a TopicDto and turns it into an AggregatableCourseTopic, which wraps that topic's question
 * ids. Question bodies are loaded later, through RealFacade.
 */
using System.Collections.Generic;
using System.Linq;
using Calvanex.Courses.Package;

namespace Calvanex.Courses.Generation.Aggregation
{
    public class AggregatableCourseFacade : AggregatableFacade
    {
        public AggregatableCourseFacade(ICourseFacade realFacade, int newVersion)
            : this(realFacade, newVersion, 0)
        {
        }

        public AggregatableCourseFacade(ICourseFacade realFacade, int newVersion, double percent)
            : base(newVersion)
        {
            this.RealFacade = realFacade;
            this.Percent = percent;
            this.NewTopics = realFacade
                .CourseDirectory
                .GetDirectory("/topics")
                .Members
                .OfType<PackageFile>()
                .Select(f => (AggregatableTopic)new AggregatableCourseTopic(this, f.AsObject<TopicDto>()))
                .ToList();
        }

        public double Percent { get; }

        public override IList<AggregatableTopic> NewTopics { get; }

        public ICourseFacade RealFacade { get; }
    }
}
