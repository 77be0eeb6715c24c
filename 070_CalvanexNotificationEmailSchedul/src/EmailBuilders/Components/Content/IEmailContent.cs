/*
 * Body contract read by the builder: blocks to render, epilogue text and layout theme.
 */
using System.Collections.Generic;

namespace Calvanex.Notification.Email.Scheduler.EmailBuilders.Components.Content
{
    public interface IEmailContent
    {
        IList<Block> Blocks { get; set; }

        string Epilogue { get; set; }

        ContentTheme ContentTheme { get; set; }
    }
}
