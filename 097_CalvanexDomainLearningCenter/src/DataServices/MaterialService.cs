/*
 * Serves active courses for selection lists, and removes a course while moving its links to an
 * optional replacement. Removal first detaches the course from each profile. It then repoints or
 * deletes the test template percentages that refer to the course, and deletes the course last.
 */
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.NotPersisted;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Entities;
using JALNOTIX.Core.Data.Specifications;
using System.Web.Mvc;

namespace Calvanex.Domain.LearningCenter.DataServices
{
	public class MaterialService : IMaterialService
	{
		public IQueryable<Course> GetActiveMaterials()
		{
			var spec = new EntityIsActive<Course>();
			return Repository.Of<Course>().Where(spec);
		}

        public IEnumerable<SelectListItem> GetActiveMaterialsList()
        {
            // Items are ordered by code. The text reads like "12. Name" for code 12, and the value
            // is the course id as a string.
            return GetActiveMaterials().OrderBy(m => m.Code).Select(m => new SelectListItem { Text = m.Code + ". " + m.Name, Value = m.Id.ToString() });
        }

        public void ReplaceMaterial(Course course, Course replacement)
        {
            if (course == null) return;
            // Both loops iterate over ToList copies because they remove items from the collections
            // being walked.
            foreach (var profile in course.Profiles.ToList())
            {
                foreach (var profileCourse in profile.Courses.Where(pc => pc.MaterialId == course.MaterialId).ToList())
                    profile.Courses.Remove(profileCourse);
                course.Profiles.Remove(profile);
                // With no replacement, the profile simply loses the course.
                if(replacement != null) profile.AddMaterial(replacement);
            }
            var testTemplateRep = Repository.Of<TestTemplatePercent>();
            var courseId = course.Id;
            var tPercs = testTemplateRep.Where(p => p.Material.Id == courseId);
            foreach (var tPerc in tPercs)
            {
                // With a replacement, the percentage row is kept and repointed. Without one, it is
                // unlinked from its template on both sides and then deleted.
                if(replacement != null) tPerc.Material = replacement;
                else
                {
                    tPerc.Material = null;
                    tPerc.TestTemplate.MaterialsDistribution.Remove(tPerc);
                    tPerc.TestTemplate = null;
                    testTemplateRep.Delete(tPerc);
                }
            }
            var courseRep = Repository.Of<Course>();
            courseRep.Delete(course);
        }

    }
}
