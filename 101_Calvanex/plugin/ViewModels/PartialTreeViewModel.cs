namespace Calvanex.Prepare.ViewModels
{
    /// <summary>
    /// The course tree of a profile.
    /// </summary>
    public class PartialTreeViewModel
    {
        public int ProfileId { get; set; }

        public bool IsPreliminaryScormExamPassed { get; set; }
    }
}
