using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain.Overrides
{
    /// <summary>
    /// Переопределение конфигуратора для класса Calvanex.Briefing.Domain.Entities.SmtpSettings
    /// </summary>
    public class SmtpSettingsAutoMappingOverride : IAutoMappingOverride<SmtpSettings>
    {
        /// <summary>
        /// Переопределить параметры создания таблицы для класса Calvanex.Briefing.Domain.Entities.SmtpSettings
        /// </summary>
        public void Override(AutoMapping<SmtpSettings> mapping)
        {
            mapping.IgnoreProperty(m => m.Password);
            mapping.Map(m => m.PasswordHash, "Password");
        }
    }
}
