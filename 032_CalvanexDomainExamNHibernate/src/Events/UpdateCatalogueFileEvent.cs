namespace Calvanex.Domain.Exam.NHibernate.Events
{
    /// <summary>
    /// Payload for UpdateCatalogueFile: the catalogue file to load.
    /// </summary>
    public class UpdateCatalogueFileEvent
    {
        public string FileName { get; set; }
    }
}
