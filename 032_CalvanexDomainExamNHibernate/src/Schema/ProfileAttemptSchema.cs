using ServiceStack.Text;
using Calvanex.Domain.Exam.Entities;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    /// <summary>
    /// Попытка прохождения профессиональной сдачи
    /// </summary>
    public class ProfileAttemptSchema : AttemptSchema
    {
        /// <summary>
        /// Сдал
        /// </summary>
        public virtual bool IsPassed { get; set; }
        /// <summary>
        /// Сферы проведения ГИА в правльном порядке
        /// </summary>
        /// <remarks> Сохраняемые в таблице данные отсортированы, исходные коды сфер проведения ГИА могут отличаться: поэтому необходимо обязательно сохранять данные в таком же порядке (тут проблемы возможны из-за нарушение порядка в БД)</remarks>
        public virtual string ExamAreas { get; set; }
        /// <summary>
        /// Тип попытки
        /// </summary>
        public override AttemptType AttemptType { get { return AttemptType.ProfileAttempt; } }
        /// <summary>
        /// Причина, по которой тест засчитан как проф. сдача
        /// </summary>
        /// <remarks>new for shared session</remarks>
        public virtual KnowledgeControlReason? KnowledgeControlReason { get; set; }
        /// <summary>
        /// Основное юридическое лицо (поле компании модифицируется только в общей сессии)
        /// </summary>
        public virtual CachedCompanySchema CachedMainCompanyMapped { get; set; }
        /// <inheritdoc />
        public virtual CachedCompany CachedMainCompany { get { return CachedMainCompanyMapped; } }
    }
}
