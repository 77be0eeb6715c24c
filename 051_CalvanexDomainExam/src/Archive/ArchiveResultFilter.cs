/*
 * Carries the attempt ids to select plus a sort column and direction; the constructor starts
 * AttemptIds as an empty list.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Exam.Archive {
    public class ArchiveResultFilter {
        public ArchiveResultFilter() {
            AttemptIds = new List<Guid>();
        }

        public IList<Guid> AttemptIds { get; set; }

        public string SortByColumn { get; set; }

        public bool SortAsc { get; set; }
    }
}
