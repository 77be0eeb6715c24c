/*
 * Holds the Path returned when a protocol is added to a store.
 */
namespace Calvanex.Domain.Exam.ProfileResults
{
    public class ProtocolsStoreAddResult
    {
        public string Path { get; set; }
    }
}
