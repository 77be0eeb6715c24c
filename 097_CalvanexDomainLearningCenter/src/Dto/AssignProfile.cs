using System;
using ProtoBuf;

namespace Calvanex.Domain.LearningCenter.Dto
{
    /// <summary>
    /// One profile to assign to an employee, by its alternative name (or that name's MD5 hash),
    /// with what is known of passing it.
    /// </summary>
    [ProtoContract]
    public class AssignProfile
    {
        [ProtoMember(1)]
        public string ProfileName { get; set; }

        [ProtoMember(2)]
        public byte[] ProfileNameHash { get; set; }

        [ProtoMember(3)]
        public DateTime? DatePassed { get; set; }

        [ProtoMember(4)]
        public bool IsExceeded { get; set; }

        [ProtoMember(5)]
        public bool? NotApprovedByProctoring { get; set; }

        [ProtoMember(6)]
        public string AttemptsScores { get; set; }
    }
}
