namespace Calvanex.Auth.ViewModels
{
    /// <summary>
    /// The given name that AuthUser/GivenNameRequired asks for (required).
    /// </summary>
    public class GivenNameRequiredViewModel
    {
        public string GivenName { get; set; }
    }
}
