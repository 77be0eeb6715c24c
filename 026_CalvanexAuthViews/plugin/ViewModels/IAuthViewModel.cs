namespace Calvanex.Auth.ViewModels
{
    /// <summary>
    /// The login and password that the authorization forms (Private/AuthForm, Private/AuthUsersForm) post.
    /// </summary>
    public interface IAuthViewModel
    {
        string Login { get; set; }

        string Password { get; set; }
    }
}
