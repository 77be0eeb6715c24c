/*
 * Carries the outcome of employee authorization and serves as the request identity. One
 * constructor copies an access-token result, and the other builds an integration identity that is
 * authenticated from the start. The claim properties keep their defaults until InitClaims fills
 * them once the employee is loaded. Name is the login and AuthenticationType is the registration
 * type's name, so both hold real values only after InitClaims.
 */
using System;
using Calvanex.Core.Security;
using Calvanex.Domain.LearningCenter.NotPersisted;
using System.Security.Principal;

namespace Calvanex.Domain.Exam.NHibernate.Auth
{
    using RegistrationType = Calvanex.Domain.LearningCenter.NotPersisted.RegistrationType;
    public class EmployeeAuthorizationResult : IEmployeeIdentity, IIdentity
    {
        public EmployeeAuthorizationResult(EmployeeAccessTokenAuthorizationResult accessTokenAuthorizationResult)
        {
            EmployeeId = accessTokenAuthorizationResult.EmployeeId;
            IsAuthorized = accessTokenAuthorizationResult.IsAuthorized;
            // A token result has a single flag for both meanings, so an unauthorized token is also
            // unauthenticated.
            IsAuthenticated = accessTokenAuthorizationResult.IsAuthorized;
            ErrorMessage = accessTokenAuthorizationResult.ErrorMessage;
            IsItRecommendedToDeleteCookies = accessTokenAuthorizationResult.IsItRecommendedToDeleteCookies;
        }

        /// <summary>
        /// Integration results are authorized and authenticated at once, with no error message and
        /// IsItRecommendedToDeleteCookies left false.
        /// </summary>
        public EmployeeAuthorizationResult(bool isBriefingIntegration, bool isScormIntegration, string integrationRoot, string integrationReferer, Guid employeeId)
        {
            IsIntegration = true;
            IsBriefingIntegration = isBriefingIntegration;
            IsScormIntegration = isScormIntegration;
            IntegrationRoot = integrationRoot;
            IntegrationReferer = integrationReferer;
            EmployeeId = employeeId;
            IsAuthorized = true;
            IsAuthenticated = true;
        }

        public bool IsAuthorized { get; }

        public string ErrorMessage { get; }

        public bool IsItRecommendedToDeleteCookies { get; }

        public Guid EmployeeId { get; }


        /// <summary>
        /// This and the following claim properties are set only through InitClaims and keep false
        /// or null until then.
        /// </summary>
        public bool IsAnonymous { get; private set; }

        public bool IsVerified { get; private set; }

        public bool IsEmployeeVerificationRequired { get; private set; }

        public bool RequireConfirmationPersonalData { get; private set; }

        public bool RequireConsentProcessingPersonalData { get; private set; }

        public bool PersonalDataConfirmed { get; private set; }

        public bool ProcessingPersonalDataConsented { get; private set; }

        public Guid WorkPlaceToken { get; private set; }

        public string EmployeeLogin { get; private set; }
        
        public string EmployeeFullName { get; private set; }

        public string EmployeeUILocale { get; private set; }

        /// <summary>
        /// Null until InitClaims sets the login.
        /// </summary>
        public string Name => EmployeeLogin;

        /// <summary>
        /// Before InitClaims this is the name of the default RegistrationType value.
        /// </summary>
        public string AuthenticationType => RegistrationType.ToString();

        public bool IsAuthenticated { get; }

        public RegistrationType RegistrationType { get; private set; }

        /// <summary>
        /// True only for results built by the integration constructor.
        /// </summary>
        public bool IsIntegration { get; }

        public bool IsBriefingIntegration { get; }

        public bool IsScormIntegration { get; }

        public string IntegrationRoot { get; }

        public string IntegrationReferer { get; }

        /// <summary>
        /// Goes through the token result, so unauthorized results look the same as token failures.
        /// </summary>
        public static EmployeeAuthorizationResult AsUnauthorized(string error, bool isItRecommendedToDeleteCookies)
        {
            var accessTokenAuthorizationResult = EmployeeAccessTokenAuthorizationResult.AsUnauthorized(error, isItRecommendedToDeleteCookies);
            return new EmployeeAuthorizationResult(accessTokenAuthorizationResult);
        }

        /// <summary>
        /// Overwrites every claim property, and a later call wins. Authorize and both integration
        /// entry methods call it after the employee is known.
        /// </summary>
        public void InitClaims(
            Guid workPlaceToken, 
            bool isAnonymous,
            bool isVerified,
            bool isEmployeeVerificationRequired,
            bool requireConfirmationPersonalData,
            bool requireConsentProcessingPersonalData,
            bool personalDataConfirmed,
            bool processingPersonalDataConsented,
            string login, 
            string fullName,
            string uiLocale,
            RegistrationType registrationType)
        {
            WorkPlaceToken = workPlaceToken;
            IsAnonymous = isAnonymous;
            IsVerified = isVerified;
            IsEmployeeVerificationRequired = isEmployeeVerificationRequired;
            RequireConfirmationPersonalData = requireConfirmationPersonalData;
            RequireConsentProcessingPersonalData = requireConsentProcessingPersonalData;
            PersonalDataConfirmed = personalDataConfirmed;
            ProcessingPersonalDataConsented = processingPersonalDataConsented;
            EmployeeLogin = login;
            EmployeeFullName = fullName;
            EmployeeUILocale = uiLocale;
            RegistrationType = registrationType;
        }
    }
}
