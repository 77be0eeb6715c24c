namespace Calvanex.Notification.Email.Scheduler
{
    /// <summary>
    /// A supervisor who hears of the exams of his workers. Two are the same when name and e-mail
    /// (one or more addresses separated by ';') match, so each gets one letter for all his workers.
    /// </summary>
    public class Responsible
    {
        public string FullName { get; set; }

        public string Email { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as Responsible;
            return other != null && other.FullName == FullName && other.Email == Email;
        }

        public override int GetHashCode()
        {
            return (FullName ?? string.Empty).GetHashCode() ^ (Email ?? string.Empty).GetHashCode();
        }
    }
}
