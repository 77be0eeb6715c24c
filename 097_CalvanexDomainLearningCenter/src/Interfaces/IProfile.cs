/*
 * Exposes read-only exam settings of a profile: a time-restriction mode with an optional limit,
 * question navigation, answer order, UI locale, and whether preparation and exams are allowed.
 */
using System;

namespace Calvanex.Domain.LearningCenter.Interfaces
{
    using Calvanex.Domain.LearningCenter.NotPersisted;

    public interface IProfile
    {
        ExamTimeLimit ExamTimeRestriction { get; }
        Int32? ExamTimeLimit { get; }
        Boolean AllowNavigateQuestions { get; }
        Boolean RandomAnswersOrder { get; }
        String UILocale { get; }
        Boolean AllowExamPreparation { get; }
        Boolean AllowExam { get; }
    }
}
