/*
 * Abstract base for a testing session and for each question task in it. Attempt keeps the
 * session's own state: the finish flag, times, mistakes count, protocol and registry numbers, and
 * IP address. It derives the right-answer percentage from MistakesCount and Tasks. Subclasses
 * supply the attempt type, site, employee, group, test course and tasks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Common.Sites;

namespace Calvanex.Domain.Exam.Entities
{
    public abstract class Attempt
    {
        /// <summary>
        /// Backing store for Settings. It stays null until the first read or set.
        /// </summary>
        private AttemptSettings _settings;

        /// <summary>
        /// Идентификатор сессии тестирования
        /// </summary>
        public virtual Guid Id { get; set; }

        /// <summary>
        /// Признак завершенности сессии
        /// </summary>
        public virtual bool IsFinished { get; set; }

        /// <summary>
        /// Время старта сессии
        /// </summary>
        public virtual DateTime StartTime { get; set; }

        /// <summary>
        /// Время окончания сессии
        /// </summary>
        public virtual DateTime? FinishTime { get; set; }

        /// <summary>
        /// Колличество ошибок
        /// </summary>
        public virtual int? MistakesCount { get; set; }

        /// <summary>
        /// Протокол 
        /// </summary>
        public virtual string LastProtocolNumber { get; set; }

        /// <summary>
        /// Номер реестра
        /// </summary>
        public virtual string RegistryNumber { get; set; }

        public abstract AttemptType AttemptType { get; }

        public virtual AttemptSettings Settings
        {
            // The first read creates default settings and keeps them, so every later read returns
            // that same instance and never null.
            get { return _settings = _settings ?? new AttemptSettings(); }

            set
            {
                // Null is refused because the getter would otherwise silently put fresh defaults
                // in its place on the next read.
                if (value == null)
                    throw new InvalidOperationException("Settings can't be set to null");

                _settings = value;
            }
        }

        public abstract Site Site { get; }

        /// <summary>
        /// Процент правильных ответов
        /// </summary>
        public virtual float? RightAnswersPercent
        {
            // The result is null when MistakesCount is null. With 20 tasks and 3 mistakes: (20 -
            // 3) / 20 * 100 = 85. The difference is a float, so this is not integer division. With
            // no tasks it gives NaN or an infinity instead of throwing.
            get
            {
                float? rightAnswersCount = Tasks.Count() - MistakesCount;
                return rightAnswersCount/Tasks.Count()*100;
            }
        }

        public virtual string IpAddress { get; set; }
        
        public abstract CachedEmployee Employee { get; }

        public abstract CachedGroup Group { get; }

        public abstract CachedCourse Test { get; }

        public abstract IEnumerable<AttemptQuestionTask> Tasks { get; }
    }
    
    /// <summary>
    /// Answer state for one question in an attempt: whether and when it was answered, whether it
    /// was correct, its Order, free text and the given answer numbers. Subclasses supply the
    /// question.
    /// </summary>
    public abstract class AttemptQuestionTask
    {
        public virtual int Id { get; set; }

        public virtual bool IsAnswered { get; set; }

        public virtual bool IsCorrect { get; set; }

        public virtual int Order { get; set; }

        public virtual string AnswerText { get; set; }

        public virtual int[] GivenAnswerNumbers { get; set; }

        public virtual DateTime? AnswerTimestamp { get; set; }

        public abstract CachedQuestion Question { get; }
    }
}
