namespace Calvanex.Auth.ViewModels
{
    /// <summary>
    /// The employee number that AuthUser/NumberRequired asks for (required).
    /// </summary>
    public class NumberRequiredViewModel
    {
        public string Number { get; set; }
    }
}
