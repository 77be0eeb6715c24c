/*
 * Declares the storage contract for SmtpSettings keyed by int. It adds reading and setting the
 * current settings per node Guid, renaming, and lookup by name.
 */
using System;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Common;

namespace Calvanex.Domain.Catalogue.Smtp
{
    public interface ISmtpSettingsRepository : 
        IRepository<SmtpSettings, int>,
        IInsertableRepository<SmtpSettings, int>,
        IEntityProvider<SmtpSettings, int>
    {
        SmtpSettings GetCurrent(Guid nodeId);

        /// <summary>
        /// Pairs with GetCurrent: both key the current settings on the same node Guid.
        /// </summary>
        void SetCurrent(Guid nodeId, SmtpSettings currentSettings);

        void Rename(int id, string name);

        SmtpSettings GetSmtpSettingsByName(string name);

        void UsSetForAllNodesFlagExcept(int settingsId);
    }
}
