/*
 * Maps the ticket of an attempt onto a cached ticket row. The text key uses Number, UniqueId and
 * QuestionsCount, while the database filter uses only Number and UniqueId. A new row copies all
 * three values from the contract's Ticket.
 */
using Calvanex.Domain.Exam;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;
using System;
using DataModel = Calvanex.Service.Contract.SyncService.Attempts;
using Calvanex.Domain.Exam.Entities;
using System.Linq.Expressions;

namespace Calvanex.Logic.Converters.Attempts
{
    /// <summary>
    /// Converter class.
    /// </summary>
    public class TicketConverter : CachedEntityConverter<DataModel.Attempt, string, CachedTicketSchema, int>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public TicketConverter(IRepositoryFactory repositoryFactory) : base(repositoryFactory)
        {
        }

        /// <summary>
        /// Extract key from supplied object.
        /// </summary>
        public override string ExtractKey(DataModel.Attempt source)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            // For example, Number 5 with QuestionsCount 20 gives Calvanex.Ticket.5.<UniqueId>.20.
            return $"Calvanex.Ticket.{source.Ticket.Number}.{source.Ticket.UniqueId}.{source.Ticket.QuestionsCount}";
        }

        protected override Expression<Func<CachedTicketSchema, bool>> GetEntitySearchFilter(DataModel.Attempt source)
        {
            // Stored tickets with the same Number and UniqueId match here whatever their
            // QuestionsCount.
            return ticket =>
                 ticket.Number == source.Ticket.Number &&
                 ticket.UniqueId == source.Ticket.UniqueId;
        }

        protected override CachedTicketSchema CreateNewEntity(DataModel.Attempt source)
        {
            return new CachedTicketSchema
            { 
                Number = source.Ticket.Number,
                UniqueId = source.Ticket.UniqueId,
                QuestionsCount = source.Ticket.QuestionsCount,
            };
        }
    }
}
