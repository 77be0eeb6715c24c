/*
 * Queries the preparation journal with two GetAll overloads, one per filter type.
 */
using System.Collections.Generic;
using Calvanex.Reporting.Entities;

namespace Calvanex.Reporting.Repositories
{
    public interface IDisconnectedPreparationJournalRepository
    {
        PreparationJournalResult GetAll(PreparationJournalFilter filter);

        /// <summary>
        /// A filter whose static type is PreparationJournalProtocolFilter binds to this overload at
        /// compile time.
        /// </summary>
        ICollection<PreparationJournalProtocol> GetAll(PreparationJournalProtocolFilter filter);
    }
}
