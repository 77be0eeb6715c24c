/*
 * Holds exam settings: whether a preliminary exam or an activation code is required, the code and
 * its message, the attempt type and a question count.
 */
using Calvanex.Exam.Domain.Entities;

namespace Calvanex.Exam.Domain.Dto;

public class LmsSettings
{
    public bool IsPreliminaryExamRequired { get; set; }

    public bool IsActivationCodeRequired { get; set; }

    public string ActivationCode { get; set; }

    public string ActivationMessage { get; set; }

    public AttemptType AttemptType { get; set; }

    public int QuestionCount { get; set; }
}
