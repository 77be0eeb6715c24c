using System.Collections.Generic;
using Calvanex.Domain.Exam.NHibernate.Profiles;

namespace Calvanex.Prepare.ViewModels.StHome.ProfileCard
{
    /// <summary>
    /// The learner's profiles, one card each.
    /// </summary>
    public class ProfileTableViewModel
    {
        public IEnumerable<ProfileTableRowModel> ProfileCardList { get; set; }
    }
}
