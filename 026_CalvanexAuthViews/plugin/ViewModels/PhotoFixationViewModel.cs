namespace Calvanex.Auth.ViewModels
{
    /// <summary>
    /// The attempt whose photo AuthUser/PhotoFixation takes, and where to go after it.
    /// </summary>
    public class PhotoFixationViewModel
    {
        public int AttemptId { get; set; }

        public string Evidence { get; set; }

        public string Reason { get; set; }

        public string ReturnUrl { get; set; }
    }
}
