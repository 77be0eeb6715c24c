namespace Calvanex.Auth.ViewModels
{
    /// <summary>
    /// The SNILS that AuthUser/SnilsRequired asks for (required).
    /// </summary>
    public class SnilsRequiredViewModel
    {
        public string Snils { get; set; }
    }
}
