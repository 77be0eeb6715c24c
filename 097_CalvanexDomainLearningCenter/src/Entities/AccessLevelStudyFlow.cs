using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// A study flow that an access level (of system users) is allowed to see.
    /// </summary>
    public class AccessLevelStudyFlow : Entity<int>
    {
        public virtual int AccessLevelId { get; set; }

        public virtual StudyFlow StudyFlow { get; set; }
    }
}
