/*
 * Gives the briefing code read-only access to its settings. Every public property forwards to the
 * matching value on the Settings object held by a ReadonlyXmlConfigWrapper, so callers can read
 * these values but never set them. The values cover the OKS integration switches and addresses, an
 * exam availability period, a default learning group name, a profession-name lock and the
 * delimiter for statistics CSV output.
 */
using System;

namespace Calvanex.Briefing.Configuration
{
	public sealed class BriefingReadonlyXmlConfig
	{
		/// <summary>
		/// Each instance owns one wrapper, and every getter reads through it, so all properties
		/// reflect whatever Settings the wrapper returns.
		/// </summary>
		readonly ReadonlyXmlConfigWrapper<global::Calvanex.Briefing.Properties.Settings> config = new ReadonlyXmlConfigWrapper<global::Calvanex.Briefing.Properties.Settings>();

		private Properties.Settings Settings
		{
			get
			{
				return config.Settings;
			}
		}

		public Boolean EnableCalvanexOKSIntegration
		{
			get { return Settings.EnableCalvanexOKSIntegration; }
		}

		public String CalvanexOKSIntegrationApiBaseUri
		{
			get { return Settings.CalvanexOKSIntegrationApiBaseUri; }
		}

		public String CalvanexOKSWebSiteBaseUri
		{
			get { return Settings.CalvanexOKSWebSiteBaseUri; }
		}

		public TimeSpan CalvanexOKSExamAvailableBeforeStartDateWithinPeriod
		{
			get { return Settings.CalvanexOKSExamAvailableBeforeStartDateWithinPeriod; }
		}

		public String CalvanexOKSIntegrationDefaultLearningGroupName
		{
			get { return Settings.CalvanexOKSIntegrationDefaultLearningGroupName; }
		}

		public Boolean ProfessionNameIsLocked
		{
			get { return Settings.ProfessionNameIsLocked; }
		}

		/// <summary>
		/// This is a string, not a char, so the delimiter may be longer than one character.
		/// </summary>
		public String StatisticsCSVDelimiter
		{
			get { return Settings.StatisticsCSVDelimiter; }
		}

		public Boolean EnableCalvanexOKSBriefingIntegration
		{
			get { return Settings.EnableCalvanexOKSBriefingIntegration; }
		}

		public String CalvanexOKSBriefingIntegrationButtonText
		{
			get { return Settings.CalvanexOKSBriefingIntegrationButtonText; }
		}

		public String CalvanexOKSBriefingIntegrationUri
		{
			get { return Settings.CalvanexOKSBriefingIntegrationUri; }
		}
	}
}
