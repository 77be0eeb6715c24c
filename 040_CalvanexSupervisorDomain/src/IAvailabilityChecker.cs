/*
 * Declares an asynchronous check of whether a URL answers, which the token can cancel.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Calvanex.Supervisor.Domain
{
    public interface IAvailabilityChecker
    {
        Task<bool> PingAsync(string url, CancellationToken token);
    }
}
