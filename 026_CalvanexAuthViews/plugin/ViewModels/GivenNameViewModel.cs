namespace Calvanex.Auth.ViewModels
{
    /// <summary>
    /// The given name that AuthUser/GivenName asks for.
    /// </summary>
    public class GivenNameViewModel
    {
        public string GivenName { get; set; }
    }
}
