using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain.Overrides
{
    /// <summary>
    /// Переопределение конфигуратора для класса Internship
    /// </summary>
    public class InternshipAutoMappingOverride : IAutoMappingOverride<Internship>
    {
        /// <summary>
        /// Переопределить параметры создания таблицы для класса Internship.
        /// </summary>
        public void Override(AutoMapping<Internship> mapping)
        {
            // объект повторной аттестации
            mapping.References(i => i.BriefingTestResult).Cascade.None();

            // работник прошедший стажировку
            mapping.References(i => i.Worker).Cascade.None();

            // список профессий
            mapping.HasManyToMany(i => i.Professions).Cascade.None();

            // наставник
            mapping.References(i => i.Mentor).Cascade.None();

            // инструкторы-ответственные
            mapping.HasManyToMany(i => i.ResponsibleInstructors).Cascade.None();
        }
    }
}
