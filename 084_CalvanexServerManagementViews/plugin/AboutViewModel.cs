namespace Calvanex.ServerManagement.ViewModels
{
    /// <summary>
    /// The About page's model: the facts of AboutModel, the user's login and which blocks are shown.
    /// </summary>
    public class AboutViewModel : AboutModel
    {
        public string Login { get; set; }

        public bool ShowServerInfo { get; set; }

        public bool ShowClientInfo { get; set; }
    }
}
