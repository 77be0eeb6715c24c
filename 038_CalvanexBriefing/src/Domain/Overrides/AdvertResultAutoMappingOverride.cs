using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain.Overrides
{
    /// <summary>
    /// Переопределение конфигуратора для класса AdvertResult.
    /// </summary>
    public class AdvertResultAutoMappingOverride : IAutoMappingOverride<AdvertResult>
    {
        /// <summary>
        /// Переопределить параметры создания таблицы для класса AdvertResult.
        /// </summary>
        public void Override(AutoMapping<AdvertResult> mapping)
        {
            // объявление для просмотра
            mapping.References(i => i.Advert);

            // работник показавший объявление
            mapping.References(i => i.Worker);

            // вход в систему во время которого показано объявление
            mapping.References(i => i.Login);
        }
    }
}
