using System;

namespace Calvanex.Briefing.UI
{
    /// <summary>
    /// Look of a briefing button (<see cref="ButtonExtensions"/>); flags, as the helpers test them with <c>&amp;</c>.
    /// </summary>
    [Flags]
    public enum ButtonStyle
    {
        Default = 0,
        Simple = 1,
        Disabled = 2
    }
}
