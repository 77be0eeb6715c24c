using System;
using System.Collections.Generic;
using JALNOTIX.Core.Data;
using Calvanex.Courses;

namespace Calvanex.Domain.LearningCenter.Entities
{
    public class TestResult : Entity<int>
    {
        public TestResult()
        {
            Answers = new List<TestAnswer>();
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="TestResult"/> is answered.
        /// </summary>
        /// <value><c>true</c> if answered; otherwise, <c>false</c>.</value>
        public virtual Boolean Answered { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="TestResult"/> is correct.
        /// </summary>
        /// <value><c>true</c> if correct; otherwise, <c>false</c>.</value>
        public virtual Boolean Correct { get; set; }

        /// <summary>
        /// Gets or sets the attempt.
        /// </summary>
        /// <value>The attempt.</value>
        public virtual Attempt Attempt { get; set; }

        public virtual Guid TopicId { get; set; }
        public virtual Guid QuestionId { get; set; }
        public virtual Int32 QuestionVersion { get; set; }
		
        /// <summary>
        /// Gets the answers.
        /// </summary>
        /// <value>The answers.</value>
        public virtual IList<TestAnswer> Answers { get; protected set; }

        public virtual void SetAnswers(params Int32[] ids)
        {
            foreach (var ans in Answers)
                ans.TestResult = null;
            Answers.Clear();
            foreach (var id in ids)
                Answers.Add(new TestAnswer { AnswerId = id, TestResult = this });
        }
    }

}
