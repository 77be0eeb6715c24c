/*
 * Declares preparation and exam authorization plus logout, each working with a cookie registration
 * and the request context.
 */
using System;
using System.Web.Routing;
using Calvanex.Domain.Exam.Entities.Pseudo;

namespace Calvanex.Domain.Exam.Auth
{
	/// <summary>
	/// Интерфейс для авторизации обычной и препода
	/// </summary>
	public interface ISimpleWebAuthProvider
	{
		/// <summary>
		/// Optional arguments default to no SCORM integration, no workplace token and no full name.
		/// </summary>
		SimpleAuthResult AuthorizeForPrepare(
			AuthCookieRegistration cookieRegistration,
			RequestContext requestContext,
			Guid? employeeId,
			bool isScormIntegration = false,
			Guid? workplaceToken = null,
			string fullname = null
		);
		SimpleAuthExamResult AuthorizeForExam(AuthCookieRegistration cookieRegistration, RequestContext requestContext, Guid? employeeId);

		void Logout(AuthCookieRegistration cookieRegistration, RequestContext requestContext, Guid employeeId);
	}
}
