namespace Calvanex.Splash.Models
{
    /// <summary>
    /// One section of the sections menu: its title and button text (resource keys), icon and address.
    /// </summary>
    public class Section
    {
        public string Text { get; set; }

        public string TextBtn { get; set; }

        public string IconClass { get; set; }

        public string Url { get; set; }

        public bool Disabled { get; set; }
    }
}
