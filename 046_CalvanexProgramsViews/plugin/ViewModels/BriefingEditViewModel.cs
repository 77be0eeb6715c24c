/*
 * A plain carrier for one briefing between the edit form and its handler: identity, code, names,
 * attached dictionaries, ticket size, error limit and profession, with no logic of its own.
 */
using System;

namespace Calvanex.Programs.ViewModels
{
    /// <summary>
    /// BriefingsUpdate/Edit: the briefing the form shows and posts.
    /// </summary>
    public class BriefingEditViewModel
    {
        public int Id { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public string AlternativeName { get; set; }

        public string AttachedBriefingsDictionary { get; set; }

        public string AttachedInstructionsDictionary { get; set; }

        public int QuestionsInTicket { get; set; }

        public int MaxErrors { get; set; }

        public string ProfessionName { get; set; }

        public Guid UniqueId { get; set; }
    }
}
