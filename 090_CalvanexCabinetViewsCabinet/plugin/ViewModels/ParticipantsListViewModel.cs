using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Cabinet.ViewModels
{
    /// <summary>
    /// Cabinet/ParticipantsList: the session's logins.
    /// </summary>
    public class ParticipantsListViewModel
    {
        public IList<LoginResult> Logins { get; set; }
    }
}
