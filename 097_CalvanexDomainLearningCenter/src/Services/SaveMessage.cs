namespace Calvanex.Domain.LearningCenter.Services
{
    /// <summary>
    /// Why one employee (by its identity: id, login or name) was not saved.
    /// </summary>
    public class SaveMessage
    {
        public string Identity { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// The message again in the locale asked for, when that differs from the UI's.
        /// </summary>
        public string MessageInDifferentLocale { get; set; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Identity) ? Message : Identity + ": " + Message;
        }
    }
}
