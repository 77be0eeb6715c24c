/*
 * Holds the user login form: IAuthViewModel's login and password, a return URL and the virtual
 * keyboard switch.
 */
namespace Calvanex.Auth.ViewModels
{
    /// <summary>
    /// The user's authorization (AuthUser).
    /// </summary>
    public class AuthUserViewModel : IAuthViewModel
    {
        public string Login { get; set; }

        public string Password { get; set; }

        public string ReturnUrl { get; set; }

        public bool DisplayVirtualKeyboard { get; set; }
    }
}
