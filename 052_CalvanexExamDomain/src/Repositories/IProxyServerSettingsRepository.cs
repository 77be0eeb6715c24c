/*
 * Loads a ProxyServerSettings instance asynchronously.
 */
using Calvanex.Exam.Domain.Entities;

namespace Calvanex.Exam.Domain.Repositories;

public interface IProxyServerSettingsRepository
{
    Task<ProxyServerSettings> GetAsync();
}
