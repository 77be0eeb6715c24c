/*
 * Plain holder that pairs a numeric value with an owner name.
 */
using JetBrains.Annotations;

namespace Calvanex.Package.Contracts.Courses.Tickets;

[PublicAPI]
public class QuestionGroupInfo
{
    public double Value { get; set; }

    public string OwnerName { get; set; }
}
