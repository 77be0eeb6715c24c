/*
 * Records an answer submitted for one question of an attempt: the chosen ids, any entered
 * contents, whether it is correct, and the answer type.
 */
using System;
using Calvanex.Exam.Domain.Entities;

namespace Calvanex.Exam.Domain.ValueObjects
{
    public class GivenAnswer
    {
        public Guid AttemptId { get; set; }

        public Guid QuestionId { get; set; }
        
        public int[] Ids { get; set; }
        
        public string[] Contents { get; set; }

        public bool IsCorrect { get; set; }

        public CourseAnswerType AnswerType { get; set; }

        /// <summary>
        /// Wraps the answer in an AcceptAnswer event stamped with local time at the moment of the
        /// call, adding the node name and employee id taken from the attempt.
        /// </summary>
        public Event ToEvent(Attempt attempt)
        {
            return Event.Create(EventType.AcceptAnswer, new
            {
                Timestamp = DateTime.Now,
                AttemptId,
                QuestionId,
                Ids,
                Contents,
                IsCorrect,
                AnswerType,
                CalvanexNodeName = attempt.CalvanexNodeName,
                EmployeeId = attempt.EmployeeId
            });
        }
    }
}
