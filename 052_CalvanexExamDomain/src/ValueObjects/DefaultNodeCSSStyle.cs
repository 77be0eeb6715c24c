/*
 * Captures a node's default LMS CSS and its button-visibility settings, together with a timestamp.
 * The values are copied from a ChangeDefaultNodeCSSStyleEvent, or the parameterless constructor is
 * used for serialisation.
 */
using System;
using Calvanex.Exam.Domain.Entities.Events;

namespace Calvanex.Exam.Domain.ValueObjects
{
    public class DefaultNodeCSSStyle
    {
        public DefaultNodeCSSStyle() { }

        public DefaultNodeCSSStyle(ChangeDefaultNodeCSSStyleEvent e)
        {
            Timestamp = e.Timestamp;
            LmsCss = e.LmsCss;
            HideExamButton = e.HideExamButton;
            HidePrepareButton = e.HidePrepareButton;
        }

        public DateTime Timestamp { get; set; }
        public String LmsCss { get; set; }
        public Boolean HideExamButton { get; set; }
        public Boolean HidePrepareButton { get; set; }
    }
}
