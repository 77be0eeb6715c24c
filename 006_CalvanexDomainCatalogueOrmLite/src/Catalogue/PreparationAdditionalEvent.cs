namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    /// <summary>
    /// A preparation additional event created or changed by the events actualization: its name and
    /// its settings as stored (JSON).
    /// </summary>
    public class PreparationAdditionalEvent
    {
        public string Name { get; set; }

        public string JsonSettings { get; set; }
    }
}
