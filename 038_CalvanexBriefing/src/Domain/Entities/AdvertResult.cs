/*
 * Persisted record that a worker went through an advert, with the date, the evidence text and the
 * login it was made under.
 */
using System;
using Calvanex.Briefing.Domain.NotPersisted;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Domain.Entities
{
    public class AdvertResult: Entity<int>, IMaterialResult
    {
        public virtual Worker Worker { get; set; }

        public virtual Advert Advert { get; set; }

        public virtual String Evidence { get; set; }

        public virtual DateTime ActualDate { get; set; }

        public virtual LoginResult Login { get; set; }
        
        public override string ToString()
        {
            // Display text is the advert's name, so reading it with no Advert set throws a
            // NullReferenceException.
            return Advert.Name;
        }
    }
}
