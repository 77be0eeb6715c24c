using System.Collections.Generic;

namespace Calvanex.Domain.LearningCenter.Dto
{
    /// <summary>
    /// The result of an update from a file: whether it went through, how many rows it changed,
    /// and the error if not.
    /// </summary>
    public class UpdateResult
    {
        public bool Success { get; set; }

        public int UpdateCount { get; set; }

        public string ErrorCode { get; set; }

        public string ErrorMessage { get; set; }

        /// <summary>
        /// The records of the file that matched nothing (by registry number and full name).
        /// </summary>
        public List<NotUpdate> NotUpdate { get; set; } = new List<NotUpdate>();
    }
}
