/*
 * Groups a topic's content links by kind (documents, PDFs, SCORM packages and trainings) together
 * with a count of interactive training modules.
 */
namespace Calvanex.Domain.Catalogue.Content
{
    public class TopicContents
    {
        public TopicContents() : this(null, null, null, null, 0)
        {
        }
        public TopicContents(ContentLink[] docs, ContentLink[] scorms, ContentLink[] pdfs, ContentLink[] trainings, int trainingInteractiveModulesCount)
        {
            // Each null array becomes an empty one, so the parameterless constructor yields four
            // empty lists and a zero count. Note that the constructor takes its arguments in the
            // order docs, scorms, pdfs, trainings.
            Documents = docs ?? new ContentLink[] { };
            PdfDocuments = pdfs ?? new ContentLink[] { };
            Scorms = scorms ?? new ContentLink[] { };
            Trainings = trainings ?? new ContentLink[] { };
            TrainingInteractiveModulesCount = trainingInteractiveModulesCount;
        }

        public ContentLink[] Documents { get; private set; }

        public ContentLink[] PdfDocuments { get; private set; }

        public ContentLink[] Scorms { get; private set; }

        public ContentLink[] Trainings { get; private set; }

        public int TrainingInteractiveModulesCount { get; set; }
    }
}
