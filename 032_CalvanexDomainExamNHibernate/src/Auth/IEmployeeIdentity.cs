/*
 * Extends IIdentity with read-only employee sign-in state. It covers the authorization result and
 * its error message, a cookie-deletion hint, and the employee's id, login, full name and UI
 * locale. It also carries anonymity, verification and personal-data confirmation or consent flags,
 * the registration type and a workplace token. Integration flags for the general, briefing and
 * SCORM kinds come with the integration root and referer strings.
 */
using System;
using System.Security.Principal;
using Calvanex.Domain.LearningCenter.NotPersisted;

namespace Calvanex.Domain.Exam.NHibernate.Auth
{
    using RegistrationType = Calvanex.Domain.LearningCenter.NotPersisted.RegistrationType;
    public interface IEmployeeIdentity : IIdentity
    {
        bool IsAuthorized { get; }

        string ErrorMessage { get; }

        bool IsItRecommendedToDeleteCookies { get; }

        Guid EmployeeId { get; }

        bool IsAnonymous { get; }
        
        bool IsVerified{ get; }
        
        bool IsEmployeeVerificationRequired { get; }

        bool RequireConfirmationPersonalData { get; }

        bool RequireConsentProcessingPersonalData { get; }

        bool PersonalDataConfirmed { get; }

        bool ProcessingPersonalDataConsented { get; }

        Guid WorkPlaceToken { get; }

        string EmployeeLogin { get; }

        string EmployeeFullName { get; }

        string EmployeeUILocale { get; }

        RegistrationType RegistrationType { get; }

        bool IsIntegration { get; }

        bool IsBriefingIntegration { get; }

        bool IsScormIntegration { get; }

        string IntegrationRoot { get; }

        string IntegrationReferer { get; }
    }
}
