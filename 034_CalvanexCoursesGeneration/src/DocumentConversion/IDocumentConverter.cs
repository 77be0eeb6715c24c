namespace Calvanex.Courses.Generation.DocumentConversion
{
    public interface IDocumentConverter
    {
        /// <summary>
        /// Both implementations return false for a missing source rather than throwing.
        /// </summary>
        bool Convert(string fromDocument, string toDocument);
    }
}
