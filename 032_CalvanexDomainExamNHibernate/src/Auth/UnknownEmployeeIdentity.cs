/*
 * A placeholder identity used when no real employee identity is available. It is never
 * authenticated or authorized, and its fixed text properties read "Unknown".
 */
using System;
using Calvanex.Domain.LearningCenter.NotPersisted;

namespace Calvanex.Domain.Exam.NHibernate.Auth
{
	using RegistrationType = Calvanex.Domain.LearningCenter.NotPersisted.RegistrationType;
	public class UnknownEmployeeIdentity : IEmployeeIdentity
	{
		public string Name => "Unknown";

		public string AuthenticationType => "Unknown";

		public bool IsAuthenticated => false;

		public bool IsAuthorized => false;

		/// <summary>
		/// The properties without initializers are never set here, so they stay at their defaults:
		/// null strings, false flags and Guid.Empty ids.
		/// </summary>
		public string ErrorMessage { get; }

		public bool IsItRecommendedToDeleteCookies { get; }

		public Guid EmployeeId { get; }

		public bool IsAnonymous { get; }

		public bool IsVerified { get; }

		public bool IsEmployeeVerificationRequired { get; }

		public bool RequireConfirmationPersonalData { get; }

		public bool RequireConsentProcessingPersonalData { get; }

		public bool PersonalDataConfirmed { get; }

		public bool ProcessingPersonalDataConsented { get; }

		public Guid WorkPlaceToken { get; }

		public string EmployeeLogin => "Unknown";
		public string EmployeeFullName => "Unknown";
		/// <summary>
		/// The empty locale lets culture selection fall through to the default.
		/// </summary>
		public string EmployeeUILocale => "";

		public RegistrationType RegistrationType { get; }

		public bool IsIntegration { get; } = false;

		public bool IsBriefingIntegration { get; } = false;

		public bool IsScormIntegration { get; } = false;

		/// <summary>
		/// The integration root is "Unknown" rather than null, while IsIntegration stays false.
		/// </summary>
		public string IntegrationRoot { get; } = "Unknown";
		public string IntegrationReferer { get; } = "Unknown";
	}
}
