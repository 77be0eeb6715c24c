/*
 * Picks the random test generator for a briefing attempt. The preshift flag is checked first and
 * wins even over a customizable briefing. Next come customizable briefings, which get the database
 * connection and the result's ActualDate. Then come themed briefings, and question sets last. All
 * generators except the customizable one receive the attached-materials service.
 */
using System.Linq;
using NHibernate;
using NHibernate.Transform;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.NotPersisted;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Domain.DataServices
{
	public class BriefingTestGeneratorFactory : IBriefingTestGeneratorFactory
	{
		private readonly INativeDbConnection _nativeDbConnection;
		private readonly IAttachedMaterialsService _attachedMaterialsService;

		public BriefingTestGeneratorFactory(INativeDbConnection nativeDbConnection, IAttachedMaterialsService attachedMaterialsService)
		{
			_nativeDbConnection = nativeDbConnection;
			_attachedMaterialsService = attachedMaterialsService;
		}

		public IRandomBriefingTestGenerator Make(BriefingTestResult result, int questionsCount, BriefingHistory history, bool isPreshift)
		{
			var briefing = result.Briefing;

			if(isPreshift)
				return new DefaultRandomPreshiftBriefingTestGenerator(_attachedMaterialsService, result, questionsCount, history);
			
			// Only the customizable generator receives the database connection and the result's
			// ActualDate.
			if (briefing.IsCustomizable)
				return new CustomizableBriefingTestGenerator(result, questionsCount, history, _nativeDbConnection, result.ActualDate);

			if ((briefing.Themes != null) && briefing.Themes.Any())
				return new ByThemesBriefingTestGenerator(_attachedMaterialsService, result, questionsCount, history);

			return new QuestionSetBriefingTestGenerator(_attachedMaterialsService, result, questionsCount, history);
		}
	}
}
