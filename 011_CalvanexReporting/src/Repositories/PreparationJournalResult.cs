/*
 * Pairs a collection of preparation journals with a Count set separately.
 */
using Calvanex.Reporting.Entities;
using System.Collections.Generic;

namespace Calvanex.Reporting.Repositories
{
  public class PreparationJournalResult
  {
    public ICollection<PreparationJournal> PreparationJournals { get; set; }

    public int Count { get; set; }
  }
}
