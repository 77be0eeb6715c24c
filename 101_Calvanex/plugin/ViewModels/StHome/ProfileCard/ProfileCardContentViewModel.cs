using System.Collections.Generic;

namespace Calvanex.Prepare.ViewModels.StHome.ProfileCard
{
    /// <summary>
    /// The courses of a profile card.
    /// </summary>
    public class ProfileCardContentViewModel
    {
        public IList<ProfileCardItemViewModel> Items { get; set; }
    }
}
