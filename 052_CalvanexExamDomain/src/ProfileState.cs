/*
 * Holds a profile's attempts together with its status and a percentage value.
 */
using System.Collections.Generic;
using Calvanex.Exam.Domain.Entities;

namespace Calvanex.Exam.Domain
{
    public class ProfileState
    {
        public ICollection<Attempt> Attempts { get; set; }

        public ProfileStatus Status { get; set; }

        public int Percent { get; set; }
    }
}
