/*
 * Abstract cached employee record with a personal number, name parts, positions text, an anonymity
 * flag, Snils, birth date, citizenship and identity document number. Subclasses supply the company
 * and placement.
 */
using System;

namespace Calvanex.Domain.Exam.Entities
{
    public abstract class CachedEmployee
    {
        public virtual string Number { get; set; }

        public virtual string Name { get; set; }

        public virtual string Surname { get; set; }

        public virtual string ThirdName { get; set; }

        public virtual string Positions { get; set; }

        public virtual bool IsAnonymous { get; set; }

        public virtual string Snils { get; set; }
        /// <summary>
        /// Дата рождения
        /// </summary>
        public virtual DateTime? Birthday { get; set; }
        /// <summary>
        /// Гражданство
        /// </summary>
        public virtual string Citizenship { get; set; }
        /// <summary>
        /// Документ удостоверяющий личность (паспорт)
        /// </summary>
        public virtual string IdentificationNumber { get; set; }

        /// <summary>
        /// Five free-form string slots whose meaning this record does not define.
        /// </summary>
        public virtual string AdditionalProperty_0 { get; set; }
        public virtual string AdditionalProperty_1 { get; set; }
        public virtual string AdditionalProperty_2 { get; set; }
        public virtual string AdditionalProperty_3 { get; set; }
        public virtual string AdditionalProperty_4 { get; set; }

        /// <summary>
        /// Trim removes only outer spaces. Surname "A", a null Name and ThirdName "C" give "A  C",
        /// with two spaces inside.
        /// </summary>
        public override string ToString() => string.Join(" ", new[] {Surname, Name, ThirdName}).Trim();

        public abstract CachedCompany Company { get; }

        public abstract CachedPlacement Placement { get; }
    }

}
