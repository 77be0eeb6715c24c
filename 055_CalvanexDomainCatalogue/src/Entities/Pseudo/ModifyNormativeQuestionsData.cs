/*
 * Bundles a normative with the question ids and item ids to change in it.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.Entities.Pseudo
{
    public class ModifyNormativeQuestionsData
    {
        public ModifyNormativeQuestionsData(
            Normative normative,
            ICollection<Guid> questionIds,
            ICollection<Guid> itemIds)
        {
            // The normative is required. Null id collections are replaced with empty linked lists,
            // so both collections are never null after construction.
            if(normative == null)
                throw new ArgumentNullException("normative");

            Normative = normative;
            QuestionIds = questionIds ?? new LinkedList<Guid>();
            ItemIds = itemIds ?? new LinkedList<Guid>();
        }

        /// <summary>
        /// Starts with both id collections empty.
        /// </summary>
        public ModifyNormativeQuestionsData(Normative normative) :
            this(normative, null, null)
        {
        }

        public Normative Normative { get; private set; }
        public ICollection<Guid> QuestionIds { get; private set; }
        public ICollection<Guid> ItemIds { get; private set; }
    }
}
