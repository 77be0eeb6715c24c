using System;

namespace Calvanex.Domain.LearningCenter.Views
{
    /// <summary>
    /// A profile's material (course by its UniqueId) as read flat from ProfileCourse.
    /// </summary>
    public class FlattenedProfileCourse
    {
        public int ProfileId { get; set; }

        public Guid MaterialId { get; set; }
    }
}
