namespace Calvanex.Prepare.ViewModels
{
    /// <summary>
    /// The result of a test on a course, for its sub-navigation.
    /// </summary>
    public class TestOnCourseResultViewModel
    {
        public int MaterialId { get; set; }

        public int ProfileId { get; set; }

        public bool IsSubscriptionExpired { get; set; }

        public bool IsTraining { get; set; }

        public bool PreparationExamTestsAccess { get; set; }

        public int TicketsCount { get; set; }
    }
}
