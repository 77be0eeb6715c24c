/*
 * Exposes a group's questions as a read-only sequence, covariant in the question type.
 */
using System.Collections.Generic;

namespace Calvanex.Package.Contracts.Courses.Tickets;

public interface IQuestionGroup<out TQuestionRepresentor>
{
    public IEnumerable<TQuestionRepresentor> Questions { get; }
}
