using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain.Overrides
{
    public class SessionAutoMappingOverride : IAutoMappingOverride<Session>
    {
        /// <summary>
        /// Переопределить параметры создания таблицы для класса Calvanex.Briefing.Domain.Entities.Session
        /// </summary>
        public void Override(AutoMapping<Session> mapping)
        {
            // Список входов
            mapping.HasMany(s => s.Logins).AsSet();
        }
    }
}
