using System;
using System.Collections.Generic;

namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// A profile assigned to an employee (by the employee's Guid and the profile's id): a row of
    /// EmployeeProfile.
    /// </summary>
    public class EmployeeProfile
    {
        /// <summary>
        /// Two assignments are the same when they join the same employee to the same profile.
        /// </summary>
        public static readonly IEqualityComparer<EmployeeProfile> EmployeeIdProfileIdComparer = new EmployeeIdProfileIdEqualityComparer();

        public virtual Guid EmployeeId { get; set; }

        public virtual int ProfileId { get; set; }

        /// <summary>
        /// Set when the profile was already passed elsewhere (an assignment from a QR code or a
        /// study flow package carries it over).
        /// </summary>
        public virtual DateTime? DatePassed { get; set; }

        public virtual bool IsExceeded { get; set; }

        public virtual bool? NotApprovedByProctoring { get; set; }

        public virtual string AttemptsScores { get; set; }

        private class EmployeeIdProfileIdEqualityComparer : IEqualityComparer<EmployeeProfile>
        {
            public bool Equals(EmployeeProfile x, EmployeeProfile y)
            {
                if (ReferenceEquals(x, y)) return true;
                if (x == null || y == null) return false;
                return x.EmployeeId == y.EmployeeId && x.ProfileId == y.ProfileId;
            }

            public int GetHashCode(EmployeeProfile obj)
            {
                return obj.EmployeeId.GetHashCode() ^ obj.ProfileId;
            }
        }
    }
}
