using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain.Overrides
{
    /// <summary>
    /// Переопределение конфигуратора для класса Calvanex.Briefing.Domain.Entities.SystemUser
    /// </summary>
    public class SystemUserAutoMappingOverride : IAutoMappingOverride<SystemUser>
    {
        public void Override(AutoMapping<SystemUser> mapping)
        {
            // Системные подразделения работником которых является системный пользователь
            mapping.HasManyToMany(m => m.Subdivisions)
                .Cascade.None();

            // Исключить свойство Password
            mapping.IgnoreProperty(m => m.Password);

            // Добавить поля из интерфейса IPlainPassword
            mapping.Map(m => m.PlainPassword, "Password");
        }
    }
}
