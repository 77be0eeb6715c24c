/*
 * Binds the SmtpSettings entity to OrmLite table SmtpSettings by overriding its properties to
 * attach mapping attributes. Server, sending and notification flags are marked Required, the plain
 * password is kept out of the table in favour of an encrypted column, and the notification text
 * and subject fields stay optional.
 */
using System.ComponentModel.DataAnnotations;
using ServiceStack.DataAnnotations;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.NonPersisted;
using RequiredAttribute = System.ComponentModel.DataAnnotations.RequiredAttribute;

namespace Calvanex.Domain.Catalogue.OrmLite.Schema
{
	[Alias("SmtpSettings")]
	public class SmtpSettings : Calvanex.Domain.Catalogue.Entities.SmtpSettings
	{
		[PrimaryKey, AutoIncrement]
		public override int Id { get; set; }

		[Required]
		public override string Name { get; set; }

		[Required]
		public override TransportType TransportType { get; set; }

		[Required]
		public override string ServerName { get; set; }

		[Required]
		public override int ServerPort { get; set; }

		[Required]
		public override bool UseSsl { get; set; }

		[Required]
		public override string Upcoming { get; set; }

		[Required]
		public override string EarlyAccessUpcoming { get; set; }

		[Required]
		public override int Overdue { get; set; }

		[Required]
		public override bool IncludeLoginAndPasswordIntoNotifications { get; set; }

		/// <summary>
		/// Not an override and marked Ignore, so this value exists only in memory and is never read
		/// from or written to the table.
		/// </summary>
		[Ignore]
		public NotifyOption NotifyOption { get; set; }

		/// <summary>
		/// Ignore keeps the plain password out of the table; the accessors pass straight through to
		/// the base.
		/// </summary>
		[Ignore]
		public override string PlainPassword
		{
			get { return base.PlainPassword; }
			set { base.PlainPassword = value; }
		}

		/// <summary>
		/// Only the encrypted value is persisted, under the column name Password.
		/// </summary>
		[Alias("Password")]
		public override string EncryptedPassword { get; set; }

		[Required]
		public override bool ForAllNodes { get; set; }

		[Required]
		public override bool DisableAutomaticSending { get; set; }

		/// <summary>
		/// These text and subject fields carry no Required attribute and may be left null.
		/// </summary>
		public override string EmployeeEmailNotificationSalutation { get; set; }
		public override string EmployeeEmailNotificationPassProfileExam { get; set; }
		public override string EmployeeEmailNotificationExamsList { get; set; }
		public override string SupervisorsEmailNotificationSalutation { get; set; }

		public override string EmployeeNotificationSubject { get; set; }
		public override string SupervisorNotificationSubject { get; set; }

		public override string StudyFlowEmployeeNotificationSubject { get; set; }
		public override string StudyFlowSupervisorNotificationSubject { get; set; }
	}
}
