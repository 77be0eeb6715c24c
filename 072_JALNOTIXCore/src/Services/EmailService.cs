using System;
using System.Net.Mail;

namespace JALNOTIX.Core.Services
{
    /// <summary>
    /// E-mail address checks.
    /// </summary>
    public static class EmailService
    {
        /// <summary>
        /// True when the whole string is one mail address (display names and lists are refused).
        /// </summary>
        public static bool IsValidEmail(string email)
        {
            if (string.IsNullOrWhiteSpace(email)) return false;
            try
            {
                return new MailAddress(email).Address == email;
            }
            catch (FormatException)
            {
                return false;
            }
        }
    }
}
