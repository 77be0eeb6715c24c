/*
 * Picks the generator that prepares a briefing test. Checks run in order: customizable briefings
 * first, then briefings with at least one theme, and the question-set generator otherwise.
 */
using System.Linq;
using NHibernate;
using Calvanex.Briefing.Domain.Entities;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Domain.DataServices
{
	public class BriefingPrepareTestGeneratorFactory : IBriefingPrepareTestGeneratorFactory
	{
		private readonly INativeDbConnection _nativeDbConnection;

		public BriefingPrepareTestGeneratorFactory(INativeDbConnection nativeDbConnection)
		{
			_nativeDbConnection = nativeDbConnection;
		}

		public IRandomPrepareTestGenerator Make(BriefingTestResult briefingTestResult)
		{
			if (briefingTestResult.Briefing.IsCustomizable)
				return new CustomizablePrepareBriefingTestGenerator(briefingTestResult, _nativeDbConnection);
			
			// A null theme collection is treated the same as an empty one.
			if ((briefingTestResult.Briefing.Themes != null) && briefingTestResult.Briefing.Themes.Any())
				return new ByThemesPrepareTestGenerator(briefingTestResult.Briefing);
			
			return new QuestionSetPrepareBriefingTestGenerator(briefingTestResult);
		}
	}
}
