using System.Collections.Generic;

namespace Calvanex.Domain.Common.Security
{
    /// <summary>
    /// Поставщик ролей
    /// </summary>
    public interface IRolesProvider : IEntityProvider<Role, string>
    {
        /// <summary>
        /// Возвращает роли по списку названий ролей
        /// </summary>
        IEnumerable<Role> GetMany(params string[] ids);
    }
}
