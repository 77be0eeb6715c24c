/*
 * Hands out cancellation tokens under a lock from one static CancellationTokenSource that every
 * instance shares. CancelCurrentOperation cancels that source, and Reset swaps in a fresh one only
 * after the current one has been cancelled.
 */
namespace Calvanex.Sub.Network;

public class DefaultManualCancellationTokenProvider : IManualCancellationTokenProvider, IManualCancelService
{
    private static CancellationTokenSource _cancellationTokenSource = new();
    private static readonly object _lock = new();

    public CancellationToken Fetch()
    {
        lock (_lock)
        {
            return _cancellationTokenSource.Token;
        }
    }

    public CancellationToken Reset()
    {
        lock (_lock)
        {
            var token = _cancellationTokenSource.Token;
            // A token that is not cancelled is returned unchanged, so repeated Reset calls keep
            // the same source.
            if (!token.IsCancellationRequested) return token;

            _cancellationTokenSource.Dispose();
            _cancellationTokenSource = new CancellationTokenSource();
            return _cancellationTokenSource.Token;
        }
    }

    public void CancelCurrentOperation()
    {
        lock (_lock)
        {
            _cancellationTokenSource.Cancel();
        }
    }
}
