using JetBrains.Annotations;

namespace Calvanex.Package.Contracts.Courses.Tickets;

[PublicAPI]
public enum TopicDistributionType
{
    /// <summary>
    /// PercentageRatio is zero, so it is the value of any unset field.
    /// </summary>
    PercentageRatio,
    TicketsCountRatio,
    /// <summary>
    /// The name the generators test for the percentage distribution.
    /// </summary>
    Default = PercentageRatio
}
