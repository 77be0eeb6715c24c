namespace Calvanex.Auth.ViewModels
{
    /// <summary>
    /// The SNILS that AuthUser/Snils asks for.
    /// </summary>
    public class SnilsViewModel
    {
        public string Snils { get; set; }
    }
}
