/*
 * Defines a topic of a hand-built normative test: it gets a fresh id with the given name and
 * description, holds a percent, and collects questions added one at a time.
 */
using Calvanex.Courses.Stubs;
using Calvanex.Courses.Tickets;
using Calvanex.Courses.Xml;

namespace Calvanex.Courses.Aggregation
{
    public class AggregatableNormativeTestTopic : AggregatableTopic
    {
        public AggregatableNormativeTestTopic(AggregatableNormativeTestFacade facade, string name, string description, double percent) 
            : base(facade, name, description)
        {
            this.Percent = percent;
        }

        public double Percent { get; private set; }

        public AggregatableNormativeQuestion AddQuestion(NormativeQuestion normativeQuestion)
        {
            // Questions are appended in call order with no duplicate check, so adding the same
            // normative question twice gives two entries that compare equal.
            var newQuestion = new AggregatableNormativeQuestion(this, normativeQuestion);
            Questions.Add(newQuestion);
            return newQuestion;
        }
    }
}
