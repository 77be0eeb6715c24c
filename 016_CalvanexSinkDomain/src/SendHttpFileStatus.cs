/*
 * Outcome of a file send, push or pull: success or failure.
 */
namespace Calvanex.Sink.Domain
{
    public enum SendHttpFileStatus
    {
        Success = 0,
        Failed = 1
    }
}
