/*
 * Works on additional events and course material themes. One method returns events drawn from a
 * given list, with a flag for updating theme content. Two void methods take the theme list, or the
 * event and result lists, to exclude bad items, with an optional auto-pass flag.
 */
using System.Collections.Generic;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Domain.Exam.NHibernate.Catalogue
{
    public interface IActualMaterialForEventsService
    {
        IEnumerable<AdditionalEvent> GetActualEventsWithRequiredPreparationConfirmation(IList<AdditionalEvent> additionalEvents, bool updateThemesContent);

        void ExcludeBadItemsFromCourseMaterialThemes(IList<PrepareCourseMaterialTheme> courseMaterialThemes);

        void ExcludeBadItemsFromEventsAndResults(List<AdditionalEvent> additionalEvents, List<AdditionalEventResultSchema> additionalEventResults, bool autoPassBadThemed = false);
    }
}
