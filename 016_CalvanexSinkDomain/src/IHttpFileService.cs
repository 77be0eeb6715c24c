/*
 * Three async services, one each for sending, pushing and pulling a file: each takes its event and
 * a cancellation token and reports a SendHttpFileStatus together with a text description.
 */
using System.Threading;
using System.Threading.Tasks;
using Calvanex.Sink.Domain.Entities;
using Calvanex.Sink.Domain.ValueObjects;

namespace Calvanex.Sink.Domain
{
    public interface IHttpFileService
    {
        Task<(SendHttpFileStatus status, string description)> SendAsync(SendHttpFileViaNetworkEvent e, CancellationToken cancellationToken);
    }

    public interface IPushRosMinTrudService
    {
        Task<(SendHttpFileStatus status, string description)> PushAsync(PushRosMinTrudPackageEvent e, CancellationToken cancellationToken);
    }

    public interface IPullRosMinTrudService
    {
        Task<(SendHttpFileStatus status, string description)> PullAsync(PullRosMinTrudPackageEvent e, CancellationToken cancellationToken);
    }
}
