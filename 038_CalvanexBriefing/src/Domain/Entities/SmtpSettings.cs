using System;
using System.Linq;
using Calvanex.Core.Cluster.Local;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Security;
using JALNOTIX.Core.Extensions;

namespace Calvanex.Briefing.Domain.Entities
{
    public class SmtpSettings : Entity<int>
    {
        private readonly IEncryptor _encryptor;
        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SmtpSettings()
        {
            _encryptor = new RijndaelEncryptor();
            UseSsl = false;
            NotifyOptionNumber = 0;
        }

        #endregion
        #region Properties

        /// <summary>
        /// Name.
        /// </summary>
        public virtual string Name { get; set; }

        /// <summary>
        /// Transport type.
        /// </summary>
        public virtual TransportType TransportType { get; set; }

        /// <summary>
        /// Server name.
        /// </summary>
        public virtual string ServerName { get; set; }

        /// <summary>
        /// Server port. SMTP by default = 25.
        /// </summary>
        public virtual int ServerPort { get; set; }

        /// <summary>
        /// Login.
        /// </summary>
        public virtual string Login { get; set; }

        /// <summary>
        /// Sender's email.
        /// </summary>
        public virtual string SenderEmail { get; set; }

        /// <summary>
        /// Upcommings
        /// </summary>
        public virtual string Upcoming { get; set; }

        /// <summary>
        /// Overdue
        /// </summary>
        public virtual int Overdue { get; set; }

        /// <summary>
        /// Plain user password.
        /// Not persistable.
        /// </summary>
        public virtual string Password
        {
            get => string.IsNullOrEmpty(PasswordHash)
                ? PasswordHash
                : _encryptor.Decrypt(Convert.FromBase64String(PasswordHash)).GetString();
            set => PasswordHash = !string.IsNullOrEmpty(value)
                ? Convert.ToBase64String(new RijndaelEncryptor().Encrypt(value.GetBytes()))
                : value;
        }
        /// <summary>
        /// Encrypted password.
        /// </summary>
        public virtual string PasswordHash { get; protected set; }

        /// <summary>
        /// Is SSL needed?
        /// </summary>
        public virtual bool UseSsl { get; set; }

        /// <summary>
        /// Notification settings as int value
        /// </summary>
        public virtual int NotifyOptionNumber { get; set; }

        public virtual int[] GetUpcommingAsInts()
        {
            if (!string.IsNullOrWhiteSpace(Upcoming))
            {
                return Upcoming.Split(",", StringSplitOptions.RemoveEmptyEntries).Select(int.Parse)
                    .ToArray();
            }

            return null;
        }

        #endregion
    }
}
