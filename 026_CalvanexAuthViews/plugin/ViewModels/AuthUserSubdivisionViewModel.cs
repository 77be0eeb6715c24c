using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Auth.ViewModels
{
    /// <summary>
    /// The subdivisions that AuthUser/Subdivision offers, with the chosen one and its limits.
    /// </summary>
    public class AuthUserSubdivisionViewModel : AuthUserRedirectToSubdivisionViewModel
    {
        public IEnumerable<Subdivision> Subdivisions { get; set; }

        public int SubdivisionId { get; set; }

        public int SubdivisionLimitation { get; set; }

        public IDictionary<int, int> SubdivisionLimitById { get; set; }

        public bool DisallowExit { get; set; }
    }
}
