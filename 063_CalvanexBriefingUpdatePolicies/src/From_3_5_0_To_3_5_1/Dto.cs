/*
 * Plain data holders for briefing paths: BriefingPath pairs an integer id with a path string, and
 * BriefingPathWithGivenAnswer pairs one of them with a GivenAnswerInfo.
 */
using JALNOTIX.Core.Data.NHibernate;
using System;

namespace Calvanex.Briefing.UpdatePolicies.From_3_5_0_To_3_5_1
{
    public class BriefingPath 
    {
        public int Id { get; set; }

        public string Path { get; set; }

        /// <summary>
        /// Equality looks only at Id and requires the exact same runtime type, so two objects with
        /// Id 4 but different Path values are equal, while a subclass instance never equals a base
        /// instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !this.GetType().Equals(obj.GetType()))
            {
                return false;
            }

            return Id == ((BriefingPath)obj).Id;
        }

        public override int GetHashCode()
        {
            return Id;
        }
    }

    public class BriefingPathWithGivenAnswer 
    {
        public GivenAnswerInfo givenAnswerInfo { get; set; }

        public BriefingPath briefingPath { get; set; }
    }
}
