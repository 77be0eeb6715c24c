/*
 * Holds the system user's login form: IAuthViewModel's login and password, a return URL and an
 * error message.
 */
namespace Calvanex.Auth.ViewModels
{
    /// <summary>
    /// The system user's authorization (AuthAdmin/AuthSystemUser).
    /// </summary>
    public class AuthSystemUserViewModel : IAuthViewModel
    {
        public string Login { get; set; }

        public string Password { get; set; }

        public string ReturnUrl { get; set; }

        public string ErrorMessage { get; set; }
    }
}
