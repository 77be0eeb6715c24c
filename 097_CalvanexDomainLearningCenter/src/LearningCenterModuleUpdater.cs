/*
 * Applies pending catalogue, course and normative update files in one write unit of work. It
 * records the update time, invalidates the disk caches that the updates affect, and commits. File
 * cleanup runs after the unit of work is closed.
 */
using Calvanex.Configuration;
using Calvanex.Core;
using Calvanex.Core.Data;
using Calvanex.Courses;
using Calvanex.Domain.LearningCenter.Caching;
using JALNOTIX.Core.Data.NHibernate;
using System;
using System.IO;

namespace Calvanex.Domain.LearningCenter
{
	public class LearningCenterModuleUpdater : IModuleUpdater
	{
		private CalvanexMaterialsModule _calvanexModule;

		public LearningCenterModuleUpdater(CalvanexMaterialsModule calvanexModule)
		{
			_calvanexModule = calvanexModule;
		}

		/// <summary>
		/// Returns true only when the catalogue update file exists and a loader is available; the
		/// loaded catalogue is disposed right after Replace.
		/// </summary>
		protected virtual bool UpdateCatalogue(CatalogueUpdateContext updateContext, ICatalogueLoader catalogueLoader)
		{
			if (File.Exists(CalvanexPaths.Default.CatalogueUpdateFile) && catalogueLoader != null)
			{
				using (ICatalogueFacade updateCatalogue = catalogueLoader.Load(CalvanexPaths.Default.CatalogueUpdateFile))
					Catalogue.Replace(updateCatalogue, updateContext);
				return true;
			}
			return false;
		}

		protected virtual bool UpdateCourses(CatalogueUpdateContext updateContext)
		{
			// Only the file name, not the full path, is passed to TryUpdateCourse. A failure is
			// logged and the loop goes on, so the result is true whenever any .ecp file was
			// present, even if every update failed.
			string[] updateCourseNames = Directory.GetFiles(JALNOTIX.Core.PlatformPaths.OfExecutingModule().Update, "*.ecp", SearchOption.TopDirectoryOnly);
			foreach (var updateCoursePath in updateCourseNames)
				if (!Catalogue.TryUpdateCourse(Path.GetFileName(updateCoursePath), updateContext))
					Catalogue._log.ErrorFormat("Failed to update course {0}", updateCoursePath);

			OnCoursesUpdated(updateContext);

			return updateCourseNames.Length > 0;
		}

		protected virtual void OnCoursesUpdated(CatalogueUpdateContext updateContext)
		{ }

		protected virtual bool UpdateNormatives(CatalogueUpdateContext updateContext)
		{
			// The same pattern as for courses, applied to .enp normative files.
			string[] updateCourseNames = Directory.GetFiles(JALNOTIX.Core.PlatformPaths.OfExecutingModule().Update, "*.enp", SearchOption.TopDirectoryOnly);
			foreach (var updateCoursePath in updateCourseNames)
				if (!Catalogue.TryUpdateNormative(Path.GetFileName(updateCoursePath), updateContext))
					Catalogue._log.ErrorFormat("Failed to update normative {0}", updateCoursePath);

			return updateCourseNames.Length > 0;
		}

		protected virtual void CleanUp(CatalogueUpdateContext updateContext)
		{
			updateContext.ManageAffectedFiles();
		}

		public void Update()
		{
			var updateContext = new CatalogueUpdateContext(
				_calvanexModule,
				_calvanexModule.Materials.CourseRepository,
				_calvanexModule.Materials.NormativeRepository,
				((ISessionManagerProvider)_calvanexModule.Database).GetSessionManager(),
				_calvanexModule.Database.RepositoryFactory
			);

			var uowFactory = _calvanexModule.Database.UnitOfWorkFactory;
			using (var uow = uowFactory.CreateWrite())
			{
				bool isCatalogueUpdated = UpdateCatalogue(updateContext, _calvanexModule.Materials.GetCatalogueLoader());
				// The compound assignment always calls UpdateCourses, even when the catalogue was
				// already updated.
				isCatalogueUpdated |= UpdateCourses(updateContext);

				bool isNormativesUpdated = UpdateNormatives(updateContext);

				// LastUpdate is stamped on every run, even when no update file was found.
				var config = Config.Get<BaseConfiguration>(updateContext.SessionManager);
				config.LastUpdate = System.DateTime.Now;
				Config.Set(config, updateContext.SessionManager);

				// Both caches are cleared before Commit, so a failing commit still leaves them
				// empty and they are rebuilt from the database.
				if (isCatalogueUpdated)
					CourseTreeCache.BlameAll();

				if (isNormativesUpdated)
					Caching.NormativeCache.BlameTree();

				uow.Commit();
			}

			// Runs after the unit of work is disposed, so affected files are handled only once the
			// database work is done.
			CleanUp(updateContext);
		}
	}
}
