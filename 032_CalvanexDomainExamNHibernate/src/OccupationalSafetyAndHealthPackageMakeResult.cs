/*
 * Collects the outcome of building a package: an asynchronous operation id, a path, a count of
 * successfully included items and a list of messages.
 */
namespace Calvanex.Domain.Exam.NHibernate
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    public class OccupationalSafetyAndHealthPackageMakeResult
    {
        /// <summary>
        /// Starting Messages as an empty collection lets callers add to it without a null check.
        /// </summary>
        public OccupationalSafetyAndHealthPackageMakeResult() => Messages = new Collection<MessageData>();

        public Guid AsyncOperationId { get; set; }

        public string Path { get; set; }

        public int SuccessfullyIncludedCount { get; set; }

        public ICollection<MessageData> Messages { get; set; }
    }
}
