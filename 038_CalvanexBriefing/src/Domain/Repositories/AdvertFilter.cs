/*
 * Holds criteria for selecting adverts: worker ids, a session id, an end date and an advert type,
 * all plain settable properties.
 */
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.Views;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Extensions;
using System;

namespace Calvanex.Briefing.Domain.Repositories
{
    public class AdvertFilter
    {
        public int[] WorkerIds { get; set; }
        public int SessionId { get; set; }
        public DateTime EndDate { get; set; }
        public AdvertType AdvertType { get; set; }
    }
}
