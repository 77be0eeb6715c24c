/*
 * Builds a topic from five course member providers, one each for questions, documents, PDF
 * documents, SCORM packages and trainings. The constructor takes each provider's converted items
 * and its Count at once and keeps the counts in private fields that the overridden count
 * properties return. This class itself defers nothing; whether the converted sequences are
 * evaluated later depends on the provider conversion methods.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Lazy
{
    using System;
    using Entities.Pseudo;
    using global::Calvanex.Courses;

    internal class LazyTopic : Topic
    {
        private int _questionsCount;
        private int _documentsCount;
        private int _pdfDocumentsCount;
        private int _scromsCount;
        private int _trainingsCount;

        public LazyTopic(ICourseMemberProvider<CourseQuestion> questionsProvider,
            ICourseMemberProvider<CourseDocumentReference> documentsProvider,
            ICourseMemberProvider<CoursePdfDocumentReference> pdfProvider,
            ICourseMemberProvider<CourseScormReference> scormsProvider,
            ICourseMemberProvider<CourseTrainingReference> trainingsProvider)
        {
            if (questionsProvider == null)
                throw new ArgumentNullException("questionsProvider");
            if (documentsProvider == null)
                throw new ArgumentNullException("documentsProvider");
            if (scormsProvider == null)
                throw new ArgumentNullException("scormsProvider");
            if (trainingsProvider == null)
                throw new ArgumentNullException("trainingsProvider");


            // The item sequences are assigned without ToList, unlike LazyTicket, so they keep
            // whatever evaluation the conversion methods give them.
            Questions = questionsProvider.ToQuestions();
            Documents = documentsProvider.ToTopicDocuments();
            PdfDocuments = pdfProvider.ToTopicPdfDocuments();
            Scorms = scormsProvider.ToTopicScorms();
            Trainings = trainingsProvider.ToTopicTrainings();

            // Counts come from each provider's Count, not from the converted sequences, so every
            // count property returns a value fixed at construction.
            _questionsCount = questionsProvider.Count;
            _documentsCount = documentsProvider.Count;
            _pdfDocumentsCount = pdfProvider.Count;
            _scromsCount = scormsProvider.Count;
            _trainingsCount = trainingsProvider.Count;
        }

        public override int QuestionsCount
        {
            get { return _questionsCount; }
        }

        public override int DocumentsCount
        {
            get { return _documentsCount; }
        }

        public override int PdfDocumentsCount
        {
            get { return _pdfDocumentsCount; }
        }

        public override int ScormsCount
        {
            get { return _scromsCount; }
        }

        public override int TrainingsCount
        {
            get { return _trainingsCount; }
        }
    }
}
