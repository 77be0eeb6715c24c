/*
 * Plain record of a cached course: code, name, file name, unique id, version, checksum, error
 * limit and flags. The questionnaire and tickets flags are nullable.
 */
using System;

namespace Calvanex.Domain.Exam.Entities
{
    /// <summary>
    /// Класс представляет кешированный курс
    /// </summary>
    public class CachedCourse
    {
        public virtual string Code { get; set; }

        public virtual string Name { get; set; }

        public virtual string FileName { get; set; }

        public virtual Guid UniqueId { get; set; }

        public virtual int Version { get; set; }

        public virtual string Checksum { get; set; }

        public virtual int MaxErrors { get; set; }

        public virtual bool IsCommercial { get; set; }

        public virtual bool? IsQuestionnaire { get; set; }

        public virtual bool? HasTickets { get; set; }

        /// <summary>
        /// Joins Code and Name with a space and trims the ends, so a missing part leaves no stray
        /// space: Code "A1" with a null Name gives "A1".
        /// </summary>
        public override string ToString() => string.Join(" ", new[] { Code, Name }).Trim();
    }

}
