
/*
 * Topic of a normative test that carries its share, Percent, and collects questions. AddQuestion
 * wraps a NormativeQuestion and appends it, so adding the same question twice gives two entries
 * that compare equal.
 */
namespace Calvanex.Courses.Generation.Aggregation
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
            var question = new AggregatableNormativeQuestion(this, normativeQuestion);
            this.Questions.Add(question);
            return question;
        }
    }
}
