using System;

namespace Calvanex.Competition.ViewModels
{
    /// <summary>
    /// A competition table (a participant's place): its id, name and password, whether it is
    /// registered, and its sign-in guid.
    /// </summary>
    public class CompetitionTableViewModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Password { get; set; }

        public bool IsRegistered { get; set; }

        public Guid AuthGuid { get; set; }
    }
}
