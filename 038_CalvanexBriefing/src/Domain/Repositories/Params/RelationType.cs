using System;

namespace Calvanex.Briefing.Domain.Repositories.Params
{
    /// <summary>
    /// Relation flags. All is 0, meaning no bit is set, and Main | Secondary is 3.
    /// </summary>
    [Flags]
    public enum RelationType
    {
        All = 0,
        Main = 1 << 0,
        Secondary = 1 << 1
    }
}
