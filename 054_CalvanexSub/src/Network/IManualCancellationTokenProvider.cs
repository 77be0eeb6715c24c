namespace Calvanex.Sub.Network;

/// <summary>
/// The token of the current course update operation; Reset hands out a fresh one after a cancel.
/// </summary>
public interface IManualCancellationTokenProvider
{
    CancellationToken Fetch();
    CancellationToken Reset();
}
