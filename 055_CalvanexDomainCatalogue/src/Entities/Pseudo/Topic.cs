/*
 * Base for a topic holding its questions and four kinds of content (documents, PDF documents,
 * SCORM packages and trainings) plus an interactive module count. The five counts are abstract, so
 * each derived type decides how to compute them.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.Entities.Pseudo
{
    public abstract class Topic
    {
        public Topic()
        {
            // Every sequence starts as an empty list, so enumeration works on a fresh topic. The
            // setters are protected, so only derived types can swap the lists.
            Questions = new List<Question>();
            Documents = new List<TopicDocument>();
            PdfDocuments = new List<TopicPdfDocument>();
            Scorms = new List<TopicScorm>();
            Trainings = new List<TopicTraining>();
        }

        public virtual Guid UniqueId { get; set; }

        public virtual string Name { get; set; }

        public virtual string Description { get; set; }

        public virtual int TrainingInteractiveModulesCount { get; set; }

        public virtual IEnumerable<Question> Questions { get; protected set; }

        public virtual IEnumerable<TopicDocument> Documents { get; protected set; }

        public virtual IEnumerable<TopicPdfDocument> PdfDocuments { get; protected set; }

        public virtual IEnumerable<TopicScorm> Scorms { get; protected set; }

        public virtual IEnumerable<TopicTraining> Trainings { get; protected set; }

        public abstract int QuestionsCount { get; }

        public abstract int DocumentsCount { get; }

        public abstract int PdfDocumentsCount { get; }

        public abstract int ScormsCount { get; }

        public abstract int TrainingsCount { get; }
    }
}
