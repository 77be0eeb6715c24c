/*
 * Request shape holding a single optional request id string.
 */
namespace Calvanex.Sub.Models
{
    public class LaunchedOperationsData
    {
        public string? requestId { get; set; }
    }
}
