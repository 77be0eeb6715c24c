/*
 * Describes a task navigation outcome as a flag set.
 */
using System;

namespace Calvanex.Domain.Exam.Entities.Pseudo
{
    [Flags]
    public enum TaskNavigationState
    {
        CanContinue = 0x1,
        AttemptFinished = 0x2,
        OutOfTime = 0x4,
        OutOfQuestions = 0x8,
        /// <summary>
        /// Finished, NoQuestions and None take the implicit values 9, 10 and 11, which are
        /// combinations of the flag bits 0x1, 0x2 and 0x8 above.
        /// </summary>
        Finished,
        NoQuestions,
        None
    }
}
