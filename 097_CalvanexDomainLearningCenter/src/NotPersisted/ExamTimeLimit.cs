/*
 * Numbers exam time-limit modes from 1, so NoLimit=1 through PerTask=10. Only the first three
 * carry localized Display names. Zero matches no member, yet it is what default(ExamTimeLimit)
 * holds.
 */
using System.ComponentModel.DataAnnotations;

namespace Calvanex.Domain.LearningCenter.NotPersisted
{
    public enum ExamTimeLimit : int
    {
        [Display(Name = "NoLimit", ResourceType = typeof(Calvanex.I18N.Domain.ExamTimeLimit))]
        NoLimit = 1,
        [Display(Name = "TimeForTicket", ResourceType = typeof(Calvanex.I18N.Domain.ExamTimeLimit))]
        TimeForTicket,
        [Display(Name = "TimeForQuestion", ResourceType = typeof(Calvanex.I18N.Domain.ExamTimeLimit))]
        TimeForQuestion,
        FixedTime,
        QuestionTime,
        Unlimited,
        _45mins,
        PerDay,
        PerEntireExam,
        PerTask
    }
}
