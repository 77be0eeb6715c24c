namespace Calvanex.Auth.ViewModels
{
    /// <summary>
    /// The employee number that AuthUser/Number asks for.
    /// </summary>
    public class NumberViewModel
    {
        public string Number { get; set; }
    }
}
