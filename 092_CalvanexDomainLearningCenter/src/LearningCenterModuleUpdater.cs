/*
 * Runs the base learning-center update steps, then imports normative excerpts. The mass excerpt
 * importer is the only dependency this class adds. Every other argument, together with the
 * materials source, passes straight to the base constructor.
 */
using System;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.Normatives;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using Calvanex.Domain.LearningCenter.Entities;
using log4net;

namespace Calvanex.Domain.LearningCenter
{
	public class LearningCenterModuleUpdater : LearningCenterModuleUpdaterBase
	{
		private readonly IMassExcerptImporter _massExcerptImporter;

		public LearningCenterModuleUpdater(ICatalogueManager catalogueManager, ICatalogueSerializer catalogueSerializer, IMassExcerptImporter massExcerptImporter,
			IRepository<AdditionalEvent, int> additionalEventsRepository, IDisconnectedActualizeEventsService actualizeEventsService, IRepositoryFactory repositoryFactory,
			IModuleContext moduleContext, IEmptySlotsBySubscriptionService emptySlotsBySubscriptionService, INativeDbConnection nativeDbConnection, string materialsSourse = null)
			:base(catalogueManager, catalogueSerializer, additionalEventsRepository, actualizeEventsService, repositoryFactory, moduleContext, emptySlotsBySubscriptionService, nativeDbConnection,  materialsSourse)
		{
			// Rejected at construction, so the excerpt step that follows the base updates never
			// runs with a null importer.
			if(massExcerptImporter == null)
				throw new ArgumentNullException("massExcerptImporter");

			_massExcerptImporter = massExcerptImporter;
		}

		/// <summary>
		/// Only the last item sets the result, so [Error, Success] gives true and [Success,
		/// Error] gives false. An empty result leaves success null and returns false.
		/// </summary>
		protected virtual bool UpdateNormativeExcerpts(ILog log)
		{
			// Imports from the inherited materials source field. Each result item is logged as the
			// loop reads it.
			var excerptsUpdateResult = _massExcerptImporter.ImportFromDirectory(_materialsSourse);
			bool? success = null;

			foreach (var item in excerptsUpdateResult)
			{
				success = item.State == CatalogueUpdateItemState.Success;
				if (success.Value)
				{
					log.InfoFormat("Excerpt {0} was successfully imported", item.FileName);
				}
				else
				{
					log.ErrorFormat("Excerpt {0} was not exported with error: {1}", item.FileName, item.Message);
				}
			}

			// Null here means the importer returned no items at all.
			if(success == null)
				log.Info("No excerpts were imported");

			return success == true;
		}

		protected override void MakeUpdates(ILog log, bool calledWithMaterialSourse, string userLoginRequestUpdate)
		{
			// The base updates run first. If they throw, the excerpt import does not run.
			base.MakeUpdates(log, calledWithMaterialSourse, userLoginRequestUpdate);
			
			UpdateNormativeExcerpts(log);
		}
	}
}
