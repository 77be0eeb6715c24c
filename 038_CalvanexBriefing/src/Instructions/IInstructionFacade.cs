using System;
using Calvanex.Briefing.Stubs;

namespace Calvanex.Briefing.Instructions
{
    /// <summary>
    /// An instruction package (.eip) as read by <see cref="EipInstructionFacade"/>: a document with
    /// questions, its additional info and items found by number.
    /// </summary>
    public interface IInstructionFacade : IDocumentBasedFacade, IQuestionFacade
    {
        MaterialAdditionalInfo MaterialAdditionalInfo { get; }

        InstructionDocumentItem FindItemByNumber(String number);
    }
}
