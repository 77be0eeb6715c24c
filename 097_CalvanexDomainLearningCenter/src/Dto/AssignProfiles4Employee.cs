using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Calvanex.Domain.LearningCenter.Dto
{
    /// <summary>
    /// An employee and the profiles to assign to them (read from a base64 protobuf message, e.g.
    /// a QR code, by the raw profile assigner).
    /// </summary>
    [ProtoContract]
    public class AssignProfiles4Employee
    {
        [ProtoMember(1)]
        public Guid EmployeeId { get; set; }

        [ProtoMember(2)]
        public string EmployeeFullName { get; set; }

        [ProtoMember(3)]
        public string EmployeeName { get; set; }

        [ProtoMember(4)]
        public string EmployeeSurname { get; set; }

        [ProtoMember(5)]
        public string EmployeeGivenname { get; set; }

        [ProtoMember(6)]
        public string CompanyName { get; set; }

        [ProtoMember(7)]
        public string AppointmentName { get; set; }

        [ProtoMember(8)]
        public string Snils { get; set; }

        [ProtoMember(9)]
        public string Birthday { get; set; }

        [ProtoMember(10)]
        public List<AssignProfile> AssignProfiles { get; set; }
    }
}
