/*
 * Makes a cached ticket usable as an int-keyed entity by forwarding IEntity.Id to the Id it
 * inherits from the base ticket.
 */
using Calvanex.Domain.Exam.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    public class CachedTicketSchema : CachedTicket, IEntity<int>
    {
        #region IEntity


        object IEntity.Id
        {
            get { return Id; }
            set { Id = (int)value; }
        }
        #endregion IEntity
    }
}
