namespace Calvanex.Briefing.Intro.ViewModels
{
    /// <summary>
    /// Auth/Photo: the photo taken of the logged-in employee as evidence.
    /// </summary>
    public class CreatePhotoViewModel
    {
        public int LoginId { get; set; }

        public int EmployeeId { get; set; }

        public string Evidence { get; set; }
    }
}
