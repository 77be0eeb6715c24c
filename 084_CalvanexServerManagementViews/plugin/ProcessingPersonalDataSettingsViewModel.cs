namespace Calvanex.ServerManagement.ViewModels
{
    /// <summary>
    /// The personal data processing texts: the policy link, the confirmation and the consent.
    /// </summary>
    public class ProcessingPersonalDataSettingsViewModel
    {
        public string UrlPolicy { get; set; }

        public string ConfirmText { get; set; }

        public string ConsentText { get; set; }
    }
}
