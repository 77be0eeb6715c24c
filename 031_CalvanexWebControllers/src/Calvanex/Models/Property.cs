namespace Calvanex.Models
{
    /// <summary>The permissions of one user field: shown, editable, required.</summary>
    public class Property
    {
        public bool NotDisplay { get; set; }

        public bool NotEdit { get; set; }

        public bool IsRequired { get; set; }
    }
}
