/*
 * Brings a stored preparation result in line with its event after the event's material changes. It
 * compares the event's theme structure with the result's empty settings; if they match, it leaves
 * the result untouched and returns false. Otherwise it copies the event's JSON settings into the
 * result. Where the result already had progress, it then marks it passed or reset according to a
 * global setting, and returns true. Training events and course events take separate branches with
 * different change tests.
 */
using System.Linq;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Properties;
using ServiceStack.Text;

namespace Calvanex.Domain.Exam.NHibernate
{
    public class PreparationAdditionalEventResultActualizer : IPreparationAdditionalEventResultActualizer
    {
        public bool ActualizeIfNeeded(AdditionalEventResultSchema aer, AdditionalEvent ae)
        {
            // Static ServiceStack.Text switch, so it affects all later JSON serialization in the
            // process. It makes serialized JSON carry type info, so theme lists can come back as
            // their concrete theme types.
            JsConfig.IncludeTypeInfo = true;

            #region Проверка

            // Read once. In both branches it decides whether kept progress is wiped (ResetPassed,
            // IsPassed false) or completed (Pass, IsPassed true).
            var resetPrepareResults = Settings.Default.ResetPrepareResultOnMaterialUpdate;

            if (!ae.Settings.IsTraining)
            {
                #region Темы курсов подготовки

                // Both lists are sorted by ThemeId, so the comparison below pairs themes by id
                // regardless of their stored order.
                var aeThemes =
                    ae.Settings.MaterialThemes.OfType<PrepareCourseMaterialTheme>()
                        .OrderBy(t => t.ThemeId)
                        .ToList();

                var aerEmptyThemes =
                    aer.GetEmptySettings().MaterialThemes.OfType<PrepareCourseMaterialTheme>()
                        .OrderBy(t => t.ThemeId)
                        .ToList();

                // Первое, что нужно, это сравнить структуру тем.
                if (aerEmptyThemes.SequenceEqual(aeThemes, PrepareCourseMaterialTheme.IdAndModulesComparer))
                {
                    // The structure is unchanged, so the result keeps its settings and progress.
                    return false;
                }
                
                // Здесть ПОЛНОСТЬЮ сбрасываем данные, так как слишком много проверок.
                var readinessPercentage = aer.Settings.ReadinessPercentage();
                
                // Replaces the result's settings wholesale. readinessPercentage was read above from
                // the settings as they were before this overwrite.
                aer.JsonSettings = ae.JsonSettings;
                // Only a result with progress in (0, 100] has its pass state changed. At 0, the
                // result just receives the new settings, and IsPassed and Timestamp stay as they
                // were.
                if (readinessPercentage > 0 && readinessPercentage <= 100) 
                {
                    // Read after the overwrite above, so these are the event's settings now stored
                    // on the result.
                    var aerSettings = aer.Settings;
                    if (resetPrepareResults)
                    {
                        aerSettings.ResetPassed();
                    }
                    else
                    {
                        aerSettings.Pass();
                    }

                    aer.UpdateSettings(aerSettings);
                    // Mirrors the branch above: a reset leaves the result not passed, and a Pass
                    // marks it passed.
                    aer.IsPassed = !resetPrepareResults;
                    aer.Timestamp = System.DateTime.Now;
                }
                
                #endregion
                
                // Returns true even when readiness was out of range, because the settings were
                // replaced either way.
                return true;
            }

            #region Тема тренинга

            // First throws InvalidOperationException if the event or the empty settings hold no
            // training theme.
            var training = ae.Settings.MaterialThemes.OfType<PrepareTrainingMaterialTheme>().First();
            var trainingEmpty = aer.GetEmptySettings().MaterialThemes.OfType<PrepareTrainingMaterialTheme>().First();
            // Only the SCORM flag counts as a change for training; other differences return false.
            if (training.IsTrainingHasScorm == trainingEmpty.IsTrainingHasScorm)
                return false;

            // Must be read before the next line overwrites the result's settings; afterwards it
            // would reflect the event, not the learner's progress.
            var trainingResult = aer.Settings.MaterialThemes.OfType<PrepareTrainingMaterialTheme>().First();

            aer.JsonSettings = ae.JsonSettings;

            // && binds tighter than ||. The block runs when both modules were already passed, or
            // whenever the event now has SCORM, whatever the prior progress.
            if (trainingResult.IsTrainingModulePassed && trainingResult.IsScormModulePassed || training.IsTrainingHasScorm)
            {
                var aerSettings = aer.Settings;
                if (resetPrepareResults)
                {
                    aerSettings.ResetPassed();
                }
                else
                {
                    aerSettings.Pass();
                }

                aer.UpdateSettings(aerSettings);
                aer.IsPassed = !resetPrepareResults;
                aer.Timestamp = System.DateTime.Now;
            }

            #endregion

            #endregion

            return true;
        }
    }
}
