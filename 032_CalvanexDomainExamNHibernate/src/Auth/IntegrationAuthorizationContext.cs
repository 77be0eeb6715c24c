/*
 * Holds string values collected for an integration login, together with the referring URL and an
 * integration state. It turns them into an EmployeeAuthorizationResult that carries briefing and
 * SCORM flags, the integration root and the employee id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Calvanex.Core.Web;

namespace Calvanex.Domain.Exam.NHibernate.Auth
{
	public class IntegrationAuthorizationContext : IEnumerable<KeyValuePair<string, string>>
	{
		private readonly IDictionary<string, string> _data;

		/// <summary>
		/// Starts with no integration cookie and an empty store. The URL constructor moves the
		/// state to in-context.
		/// </summary>
		public IntegrationAuthorizationContext()
		{
			IntegrationState = IntegrationAuthorizationContextState.NoIntegrationCookie;
			_data = new Dictionary<string, string>();
		}

		/// <summary>
		/// A referer is required for the integration state, and passing null throws instead of
		/// leaving the context half-set.
		/// </summary>
		public IntegrationAuthorizationContext(Uri referer): this()
		{
			if ( referer == null )
			{
				throw new ArgumentNullException(nameof(referer));
			}

			IntegrationReferer = referer;
			IntegrationState = IntegrationAuthorizationContextState.InIntegrationContext;
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			return _data.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public string this[string key]
		{
			// A missing key reads as null instead of throwing, and the integration checks rely on
			// this.
			get => _data.TryGetValue(key, out var result) ? result : null;
			set => _data[key] = value;
		}

		public Uri IntegrationReferer { get; }

		public IntegrationAuthorizationContextState IntegrationState { get; set; }

		public bool IsIntegration()
		{
			// Both conditions are needed: the state alone is not enough without an
			// "IntegrationRoot" value.
			return IntegrationState == IntegrationAuthorizationContextState.InIntegrationContext && this["IntegrationRoot"] != null;
		}

		public EmployeeAuthorizationResult ToAuthorizationResult()
		{
			// The briefing flag is a substring test on the full referer text.
			var isBriefingIntegration = IntegrationReferer != null && IntegrationReferer.ToString().Contains("Briefing/Cabinet/Exams");
			// The referer check excludes the briefing case, so the two flags are never both true.
			var isScormIntegration = this["IntegrationRoot"] == "Prepare/StHome/Index" && !isBriefingIntegration;
			var integrationRoot = this["IntegrationRoot"];
			var integrationReferer = IntegrationReferer?.ToString();
			var employeeId = FetchEmployeeId();
			return new EmployeeAuthorizationResult(isBriefingIntegration, isScormIntegration, integrationRoot, integrationReferer, employeeId);
		}

		/// <summary>
		/// Any failure to parse, including a missing key (null) or a malformed value, is reported
		/// as RequiredException("employeeId"). ToAuthorizationResult therefore throws when no valid
		/// id is stored.
		/// </summary>
		private Guid FetchEmployeeId()
		{
			try
			{
				return new Guid(this["employeeId"]);
			}
			catch (Exception)
			{
				throw new RequiredException("employeeId");
			}
		}
	}
}
