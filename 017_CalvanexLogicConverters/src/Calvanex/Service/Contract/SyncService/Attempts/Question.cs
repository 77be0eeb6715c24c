/*
 * Sync-contract shape of exam content: a question holds its answers and its topic, the topic
 * refers to its course, and that course is the same Course type an Attempt refers to.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Service.Contract.SyncService.Attempts
{
    public class Question
    {
        public Guid UniqueId { get; set; }
        public string Text { get; set; }
        public bool AllowMultiple { get; set; }
        public Topic Topic { get; set; }
        public List<Answer> Answers { get; set; }
    }

    public class Answer
    {
        public int Number { get; set; }
        public string Text { get; set; }
        public bool IsCorrect { get; set; }
    }

    public class Topic
    {
        public Guid UniqueId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// A topic carries counts of its questions, scorms and documents rather than the items
        /// themselves.
        /// </summary>
        public int QuestionsCount { get; set; }
        public int ScormsCount { get; set; }
        public int DocumentsCount { get; set; }
        public Course Course { get; set; }
    }

    public class Course
    {
        public Guid UniqueId { get; set; }
        public int Version { get; set; }
        public string Checksum { get; set; }
        public string FileName { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public int MaxErrors { get; set; }
        public bool IsCommercial { get; set; }
    }
}
