/*
 * Two copies of one course theme differ only in whether their module is passed, and two copies of
 * one training theme differ the same way. Merging gives one theme of each kind, marked passed,
 * with its single link kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Exam.Entities;
using Xunit;

namespace Calvanex.ExamDomain.Tests
{
    /// <summary>
    /// The themes of a preparation merged by result: one theme per id, a module passed in any copy.
    /// </summary>
    public class PreparationThemesTests
    {
        [Fact]
        public void Merged_themes_keep_their_modules_links()
        {
            Guid themeId = Guid.NewGuid(), moduleId = Guid.NewGuid(), trainingId = Guid.NewGuid();
            var themes = new[] { false, true }.Select(passed => new PrepareCourseMaterialTheme
            {
                ThemeId = themeId,
                InstructionModules = new List<PrepareThemeInstructionModule> { new PrepareThemeInstructionModule { InstructionModuleId = moduleId, IsPassed = passed, Link = "1/1/doc" } }
            });
            var trainings = new[] { false, true }.Select(passed => new PrepareTrainingMaterialTheme { TrainigModuleId = trainingId, IsTrainingModulePassed = passed, Link = "t/1" });

            var merged = Assert.Single(themes.CombiningCourseMaterialThemesByResult(true));
            Assert.True(merged.IsPassed());
            // Both copies carry the same link, yet the merged theme lists it once.
            Assert.Equal(new[] { "1/1/doc" }, merged.GetForeignLinks().Select(l => l.Link));
            var training = Assert.Single(trainings.CombiningTrainingMaterialThemesByResult(true));
            Assert.True(training.IsTrainingModulePassed);
            Assert.Equal("t/1", training.Link);
        }
    }
}
