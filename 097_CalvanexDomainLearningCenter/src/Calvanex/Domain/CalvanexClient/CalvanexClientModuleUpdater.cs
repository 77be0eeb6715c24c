/*
 * Catalogue updater for the client: after the base cleanup it deletes replaced files, it never
 * updates normatives, and it links newly created courses to the first profile in the profile
 * repository.
 */
using System;
using System.Linq;

using Calvanex.Core;
using Calvanex.Domain.LearningCenter;
using Calvanex.Domain.LearningCenter.DataProvider;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.Repositories;

namespace Calvanex.Domain.CalvanexClient {
	
	public class CalvanexClientModuleUpdater : LearningCenterModuleUpdater {
		public CalvanexClientModuleUpdater(CalvanexMaterialsModule module)
			: base(module) {
		}

		protected override void CleanUp(CatalogueUpdateContext updateContext) {
			base.CleanUp(updateContext);

			updateContext.DeleteReplacedFiles();
		}

		protected override void OnCoursesUpdated(CatalogueUpdateContext updateContext) {
			if (!updateContext.CreatedCourses.Any()) return;

            Profile profile = updateContext.ProfileRepository.First();

			foreach (Course course in updateContext.CreatedCourses) {
				// A course is added only when neither the profile's courses nor the course's
				// profiles already hold the other, so running the update again adds no duplicate
				// link.
				if (!profile.Courses.Contains(course) && !course.Profiles.Contains(profile))
					profile.AddMaterial(course);
			}
		}

		protected override bool UpdateNormatives(CatalogueUpdateContext updateContext) {
			return false;
		}
	}
}
