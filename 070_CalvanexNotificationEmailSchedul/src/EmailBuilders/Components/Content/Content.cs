/*
 * Email body model: blocks pairing a name with its exams, an optional epilogue, and the theme that
 * chooses the layout.
 */
using System.Collections.Generic;

namespace Calvanex.Notification.Email.Scheduler.EmailBuilders.Components.Content
{
    public class Block
    {
        public string FullName { get; set; }

        public IList<Exam> Exams { get; set; }
    }

    public class Content : IEmailContent
    {
        public IList<Block> Blocks { get; set; }

        public string Epilogue { get; set; }

        public ContentTheme ContentTheme { get; set; }
    }
}
