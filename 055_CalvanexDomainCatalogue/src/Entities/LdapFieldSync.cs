/*
 * Each field has its own bit, so values combine with | and are tested with &. All sets bits 0
 * through 9, which is 1023; a field added later gets into All only if it is added to that
 * expression.
 */
using System;

namespace Calvanex.Domain.Catalogue.Entities
{
    /// <summary>
    /// Определяет поля пользователей, которые нужно синхронизировать
    /// </summary>
    [Flags]
    public enum LdapFieldSync
    {
        None = 0,
        Login = 1,
        Number = 1 << 1,
        FullName = 1 << 2,
        Email = 1 << 3,
        Company = 1 << 4,
        Profession = 1 << 5,
        Locale = 1 << 6,
        Placement = 1 << 7,
        Snils = 1 << 8,
        Birthday = 1 << 9,
        All = Login | Number | FullName | Email | Company | Profession |
            Locale | Placement | Snils | Birthday
    }
}
