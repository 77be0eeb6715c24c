using System;
using System.Collections.Generic;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// A material (course, by its UniqueId) that a profile holds: a row of ProfileCourse.
    /// </summary>
    public class ProfileCourse : Entity<int>
    {
        /// <summary>
        /// Two links are the same when they join the same material to the same profile (by the
        /// profile's id), whatever their own row ids.
        /// </summary>
        public static readonly IEqualityComparer<ProfileCourse> DisconnectedProfileCourseComparer = new ProfileMaterialComparer();

        public virtual Guid MaterialId { get; set; }

        public virtual Profile Profile { get; set; }

        private class ProfileMaterialComparer : IEqualityComparer<ProfileCourse>
        {
            public bool Equals(ProfileCourse x, ProfileCourse y)
            {
                if (ReferenceEquals(x, y)) return true;
                if (x == null || y == null) return false;
                return x.MaterialId == y.MaterialId && ProfileId(x) == ProfileId(y);
            }

            public int GetHashCode(ProfileCourse obj)
            {
                return obj.MaterialId.GetHashCode() ^ ProfileId(obj).GetHashCode();
            }

            private static int ProfileId(ProfileCourse pc)
            {
                return pc.Profile != null ? pc.Profile.Id : 0;
            }
        }
    }
}
