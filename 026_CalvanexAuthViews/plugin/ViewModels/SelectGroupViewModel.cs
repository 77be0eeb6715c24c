namespace Calvanex.Auth.ViewModels
{
    /// <summary>
    /// The group chosen at authorization (AuthUser/SelectGroup).
    /// </summary>
    public class SelectGroupViewModel
    {
        public int? GroupId { get; set; }

        public bool DisplayVirtualKeyboard { get; set; }
    }
}
