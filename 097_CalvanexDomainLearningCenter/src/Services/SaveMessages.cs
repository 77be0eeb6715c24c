using System.Collections.Generic;

namespace Calvanex.Domain.LearningCenter.Services
{
    /// <summary>
    /// The employees that failed for one reason: how many, and a message for each.
    /// </summary>
    public class SaveMessages
    {
        public SaveMessages()
        {
            Messages = new List<SaveMessage>();
        }

        public int Count { get; set; }

        public List<SaveMessage> Messages { get; set; }
    }
}
