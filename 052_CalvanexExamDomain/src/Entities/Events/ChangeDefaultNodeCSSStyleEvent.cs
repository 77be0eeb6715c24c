/*
 * Event payload that sets the node's LMS stylesheet and whether the exam and prepare buttons are
 * hidden, with a timestamp.
 */
namespace Calvanex.Exam.Domain.Entities.Events;

public class ChangeDefaultNodeCSSStyleEvent
{
    public DateTime Timestamp { get; set; }

    public string LmsCss { get; set; }

    public bool HideExamButton { get; set; }

    public bool HidePrepareButton { get; set; }
}
