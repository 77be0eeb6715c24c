/*
 * Reads a DefaultNodeCSSStyle value asynchronously.
 */
using Calvanex.Exam.Domain.ValueObjects;

namespace Calvanex.Exam.Domain.Repositories;

public interface IDefaultNodeCSSStyleRepository
{
    Task<DefaultNodeCSSStyle> GetAsync();
}
