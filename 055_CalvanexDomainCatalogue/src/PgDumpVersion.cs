/*
 * Lists two pg_dump versions with explicit values 0 and 1; each Display Name is a key looked up in
 * the Backup resource class for localized text.
 */
using System.ComponentModel.DataAnnotations;

namespace Calvanex.Domain.Catalogue
{
    
    ///<summary>
    ///Версия Postgresql.
    ///</summary>
    public enum PgDumpVersion
    {
        [Display(Name = "PgDump_10", ResourceType = typeof(global::Calvanex.I18N.Calvanex.Backup))]
        PgDump_10 = 0,

        [Display(Name = "PgDump_15", ResourceType = typeof(global::Calvanex.I18N.Calvanex.Backup))]
        PgDump_15 = 1
    }
}
