/*
 * Question help source: an instruction (0) or text help (1), with names from localized
 * CommonSettings resources.
 */
using System.ComponentModel.DataAnnotations;
using Calvanex.I18N.Briefing;

namespace Calvanex.Briefing.Domain.NotPersisted
{
    public enum QuestionHelpType
    {
        [Display(Name = "Instruction", ResourceType = typeof(CommonSettings))]
        Instruction = 0,

        [Display(Name = "TextHelp", ResourceType = typeof(CommonSettings))]
        TextHelp = 1
    }
}
