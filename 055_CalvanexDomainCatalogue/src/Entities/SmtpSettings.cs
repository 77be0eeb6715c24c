/*
 * Holds SMTP sending configuration and notification texts: transport, server, port, login,
 * password, sender address, reminder schedules, and subject and salutation templates.
 * PlainPassword encrypts on write and decrypts on read. Only the Base64 ciphertext in
 * EncryptedPassword, serialized as Password, is part of the data contract. Upcoming and
 * EarlyAccessUpcoming are comma-separated integer lists that the GetUpcomming helpers parse on
 * each call.
 */
using System;
using System.Linq;
using JALNOTIX.Core.Extensions;
using JALNOTIX.Core.Security;
using PasswordString = System.String;
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.Entities {
    using System.Runtime.Serialization;

    [DataContract]
    public class SmtpSettings {
        /// <summary>
        /// Used only by the PlainPassword getter; the setter creates a separate RijndaelEncryptor
        /// to encrypt.
        /// </summary>
        private readonly IEncryptor _encryptor = new RijndaelEncryptor();

        [DataMember]
        public virtual int Id { get; set; }

        [DataMember]
        public virtual string Name { get; set; }

        [DataMember]
        public virtual TransportType TransportType { get; set; }

        [DataMember]
        public virtual string ServerName { get; set; }

        [DataMember]
        public virtual int ServerPort { get; set; }

        [DataMember]
        public virtual string Login { get; set; }

        /// <summary>
        /// Not serialized; reading a null or empty EncryptedPassword returns it unchanged, and
        /// writing null or empty stores it without encryption.
        /// </summary>
        [IgnoreDataMember]
        public virtual PasswordString PlainPassword {
            get => String.IsNullOrEmpty(EncryptedPassword)
                ? EncryptedPassword
                : _encryptor.Decrypt(Convert.FromBase64String(EncryptedPassword)).GetString();

            set => EncryptedPassword = !string.IsNullOrEmpty(value)
                ? Convert.ToBase64String(new RijndaelEncryptor().Encrypt(value.GetBytes()))
                : value;
        }

        /// <summary>
        /// Serialized as Password, so only ciphertext leaves the object; invalid Base64 here makes
        /// the PlainPassword getter throw.
        /// </summary>
        [DataMember(Name = "Password")]
        public virtual string EncryptedPassword { get; set; }

        [DataMember]
        public virtual string SenderEmail { get; set; }

        /// <summary>
        /// Comma-separated integers kept as text and converted by GetUpcommingAsInts.
        /// </summary>
        [DataMember]
        public virtual string Upcoming { get; set; }

        [DataMember]
        public virtual string EarlyAccessUpcoming { get; set; }

        [DataMember]
        public virtual int Overdue { get; set; }

        [DataMember]
        public virtual bool IncludeLoginAndPasswordIntoNotifications { get; set; }
        [DataMember]
        public virtual string EmployeeEmailNotificationSalutation { get; set; }
        [DataMember]
        public virtual string EmployeeEmailNotificationPassProfileExam { get; set; }
        [DataMember]
        public virtual string EmployeeEmailNotificationExamsList { get; set; }
        [DataMember]
        public virtual string SupervisorsEmailNotificationSalutation { get; set; }
        [DataMember]
        public virtual string EmployeeNotificationSubject { get; set; }
        [DataMember]
        public virtual string SupervisorNotificationSubject { get; set; }

        [DataMember]
        public virtual string StudyFlowEmployeeNotificationSubject { get; set; }
        [DataMember]
        public virtual string StudyFlowSupervisorNotificationSubject { get; set; }

        /// <summary>
        /// Splits on commas and applies int.Parse to each piece: "1, 3,7" gives [1,3,7], since
        /// surrounding spaces are allowed, and blank input gives null. An empty or non-numeric
        /// piece, as in "1,,3", throws FormatException.
        /// </summary>
        private int[] UpcomingToInts(string upcoming) => !string.IsNullOrWhiteSpace(upcoming)
            ? upcoming.Split(new[] { "," }).Select(int.Parse).ToArray()
            : null;

        [DataMember]
        public virtual bool ForAllNodes { get; set; }

        [DataMember]
        public virtual bool UseSsl { get; set; }

        /// <summary>
        /// ServiceStack's Default attribute gives the column a default of 0 when the table schema
        /// is created.
        /// </summary>
        [DataMember]
        [Default(typeof(int), "0")]
        public virtual int NotifyOptionNumber { get; set; }

        [DataMember]
        public virtual bool DisableAutomaticSending { get; set; }

        /// <summary>
        /// Parsed anew on every call; callers get null, not an empty array, when the source text is
        /// blank.
        /// </summary>
        public int[] GetUpcommingAsInts() => UpcomingToInts(Upcoming);
        public int[] GetEarlyAccessUpcommingAsInts() => UpcomingToInts(EarlyAccessUpcoming);
    }
}
