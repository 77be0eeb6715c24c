/*
 * Models one course theme as instruction modules and training modules and rolls their passed state
 * up. Pass and ResetPassed reach every module, IsPassed requires them all, and ModulesCount feeds
 * ReadinessPercentage. A null module collection is treated as empty throughout. Two static
 * comparers judge equality by ThemeId alone or by ThemeId plus module ids. The extension methods
 * reduce duplicate theme or training entries to one per id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Domain.Exam.Entities
{
    public class PrepareCourseMaterialTheme : IPassedMaterialTheme
    {
        /// <summary>
        /// Key used by both comparers and by the merge grouping.
        /// </summary>
        public Guid ThemeId { get; set; }

        public ICollection<PrepareThemeInstructionModule> InstructionModules { get; set; }

        public ICollection<PrepareTrainingMaterialTheme> TrainingModules { get; set; }

        /// <summary>
        /// IsPassed and the counts here do not read this flag. Merging keeps it only when every
        /// copy has it set.
        /// </summary>
        public bool IsNotRequireToPasse { get; set; }

        /// <summary>
        /// Equality by ThemeId only. The non-merging branch of
        /// CombiningCourseMaterialThemesByResult uses it to drop repeats.
        /// </summary>
        public static IEqualityComparer<PrepareCourseMaterialTheme> IdComparer { get; } = new ThemeIdEqualityComparer();

        /// <summary>
        /// Equality by ThemeId plus the id sets of both module collections, compared without regard
        /// to stored order.
        /// </summary>
        public static IEqualityComparer<PrepareCourseMaterialTheme> IdAndModulesComparer { get; } = new ThemeIdInstructionModulesEqualityComparer();

        /// <summary>
        /// Marks every module in both collections as passed and skips a null collection.
        /// </summary>
        public void Pass()
        {
            if (InstructionModules != null)
            {
                foreach (var module in InstructionModules)
                {
                    module.Pass();
                }
            }

            if (TrainingModules != null)
            {
                foreach (var module in TrainingModules)
                {
                    module.Pass();
                }
            }
        }

        /// <summary>
        /// A null collection counts as passed, and All is true on an empty one, so a theme with no
        /// modules is passed.
        /// </summary>
        public bool IsPassed()
        {
            return (InstructionModules?.All(m => m.IsPassed) ?? true)
                && (TrainingModules?.All(m => m.IsPassed()) ?? true);
        }

        /// <summary>
        /// Mirror of Pass. Instruction modules are cleared with Reset, and training modules with
        /// ResetPassed.
        /// </summary>
        public void ResetPassed()
        {
            if (InstructionModules != null)
            {
                foreach (var module in InstructionModules)
                {
                    module.Reset();
                }
            }

            if (TrainingModules != null)
            {
                foreach (var module in TrainingModules)
                {
                    module.ResetPassed();
                }
            }
        }

        /// <summary>
        /// Each instruction module counts once, and training modules report their own counts, which
        /// are summed. Example: 3 instruction modules with 2 passed, plus training modules
        /// reporting 4 in total with 1 passed, gives 7, or 3 with onlyPassed.
        /// </summary>
        public int ModulesCount(bool onlyPassed = false)
        {
            // Count on a null collection yields null through ?., and GetValueOrDefault turns that
            // into 0 below.
            var instructionModulesCount = onlyPassed == false
                ? InstructionModules?.Count
                : InstructionModules?.Count(m => m.IsPassed);

            var trainingModulesCount = TrainingModules?.Sum(m => m.ModulesCount(onlyPassed)) ?? 0;

            return instructionModulesCount.GetValueOrDefault() + trainingModulesCount;
        }

        /// <summary>
        /// Gives the passed share as a whole percent, truncated: 2 of 3 passed gives 200 / 3 =
        /// 66.67, returned as 66. A theme with no modules returns 0 instead of dividing by zero.
        /// </summary>
        public int ReadinessPercentage()
        {
            var total = ModulesCount();

            if (total == 0)
            {
                return 0;
            }

            return (int)((double)ModulesCount(true) * 100 / total);
        }

        /// <summary>
        /// Collects non-empty links. Instruction modules come first, tagged Scorm, then training
        /// modules, tagged Training. Null collections and null or empty links are left out.
        /// </summary>
        public IEnumerable<ForeignLink> GetForeignLinks()
        {
            var links = new List<ForeignLink>();

            if (InstructionModules != null)
            {
                links.AddRange(InstructionModules
                    .Where(m => !string.IsNullOrEmpty(m.Link))
                    .Select(m => new ForeignLink { Link = m.Link, Type = LinkType.Scorm }));
            }

            if (TrainingModules != null)
            {
                links.AddRange(TrainingModules
                    .Where(m => !string.IsNullOrEmpty(m.Link))
                    .Select(m => new ForeignLink { Link = m.Link, Type = LinkType.Training }));
            }

            return links;
        }

        /// <summary>
        /// Themes of different runtime types are never equal, even with the same ThemeId. The hash
        /// uses only ThemeId, which fits this rule because equal themes share it.
        /// </summary>
        private sealed class ThemeIdEqualityComparer : IEqualityComparer<PrepareCourseMaterialTheme>
        {
            public bool Equals(PrepareCourseMaterialTheme x, PrepareCourseMaterialTheme y)
            {
                if (ReferenceEquals(x, y)) return true;
                if (x == null) return false;
                if (y == null) return false;
                if (x.GetType() != y.GetType()) return false;

                return x.ThemeId.Equals(y.ThemeId);
            }

            public int GetHashCode(PrepareCourseMaterialTheme obj)
            {
                return obj.ThemeId.GetHashCode();
            }
        }

        /// <summary>
        /// After the ThemeId check, each pair of module collections must be both null or both
        /// non-null, and their members must match pairwise once sorted by id. The hash still uses
        /// only ThemeId, so equal themes hash alike.
        /// </summary>
        private sealed class ThemeIdInstructionModulesEqualityComparer : IEqualityComparer<PrepareCourseMaterialTheme>
        {
            public bool Equals(PrepareCourseMaterialTheme x, PrepareCourseMaterialTheme y)
            {
                if (ReferenceEquals(x, y)) return true;
                if (x == null) return false;
                if (y == null) return false;
                if (x.GetType() != y.GetType()) return false;
                if (x.ThemeId.Equals(y.ThemeId) == false) return false;

                // Two null collections count as equal here. Exactly one null does not.
                if (x.InstructionModules != null || y.InstructionModules != null)
                {
                    if (x.InstructionModules == null || y.InstructionModules == null)
                    {
                        return false;
                    }

                    // Sorting both sides by id makes the stored order irrelevant. Lengths must
                    // still match, so ids [1, 1, 2] never equal [1, 2].
                    var instructionModulesEqual = x.InstructionModules
                        .OrderBy(e => e.InstructionModuleId)
                        .SequenceEqual(y.InstructionModules.OrderBy(e => e.InstructionModuleId), PrepareThemeInstructionModule.IdComparer);

                    if (instructionModulesEqual == false)
                    {
                        return false;
                    }
                }

                if (x.TrainingModules != null || y.TrainingModules != null)
                {
                    if (x.TrainingModules == null || y.TrainingModules == null)
                    {
                        return false;
                    }

                    // The training lists decide the result here. When both are null, control falls
                    // through to true.
                    return x.TrainingModules
                        .OrderBy(e => e.TrainigModuleId)
                        .SequenceEqual(y.TrainingModules.OrderBy(e => e.TrainigModuleId), PrepareTrainingMaterialTheme.TrainingComparer);
                }

                return true;
            }

            public int GetHashCode(PrepareCourseMaterialTheme obj)
            {
                return obj.ThemeId.GetHashCode();
            }
        }
    }

    public static class PrepareCourseMaterialThemeExtensions
    {
        /// <summary>
        /// With mergeInstructionModules false, keeps the first theme for each ThemeId and drops
        /// later ones unmerged. With true, builds one new theme per ThemeId. Instruction modules
        /// merge by id, count as passed if any copy passed, and keep the first copy's link.
        /// Training modules are concatenated unchanged, so one can appear twice. Example: two
        /// copies of a theme where module 5 is passed in only one give a single module 5, passed.
        /// </summary>
        public static IEnumerable<PrepareCourseMaterialTheme> CombiningCourseMaterialThemesByResult(this IEnumerable<PrepareCourseMaterialTheme> thmenes, bool mergeInstructionModules)
        {
            if (mergeInstructionModules)
            {
                // The result is deferred, so grouping and the per-theme ToList calls run only when
                // it is enumerated.
                return thmenes.GroupBy(e => e.ThemeId).Select(g => new PrepareCourseMaterialTheme
                {
                    ThemeId = g.Key,
                    IsNotRequireToPasse = g.All(t => t.IsNotRequireToPasse),
                    InstructionModules = g.SelectMany(t => t.InstructionModules).GroupBy(m => m.InstructionModuleId).Select(mg => new PrepareThemeInstructionModule
                    {
                        InstructionModuleId = mg.Key,
                        IsPassed = mg.Any(m => m.IsPassed),
                        Link = mg.First().Link
                    }).ToList(),
                    TrainingModules = g
                        .Where(t => t.TrainingModules != null)
                        .SelectMany(t => t.TrainingModules)
                        .ToList(),
                });
            }
            
            return thmenes.Distinct(PrepareCourseMaterialTheme.IdComparer);
        }

        /// <summary>
        /// Reads the input once into a list. With mergeThemes false, that list returns with its
        /// order and duplicates kept. Example of a merge: two copies of module 7, one with the
        /// SCORM part passed and one with the training part passed, become one entry with both
        /// passed.
        /// </summary>
        public static IList<PrepareTrainingMaterialTheme> CombiningTrainingMaterialThemesByResult(this IEnumerable<PrepareTrainingMaterialTheme> thmenes, bool mergeThemes)
        {
            var modules = thmenes.ToList();

            if (mergeThemes == false)
            {
                return modules;
            }

            // Gives one entry per TrainigModuleId, and each flag is true if any copy has it set;
            // IsNotRequireToPasse only if every copy has it set.
            return modules.GroupBy(x => x.TrainigModuleId).Select(g => new PrepareTrainingMaterialTheme
            {
                TrainigModuleId = g.Key,
                IsScormModulePassed = g.Any(e => e.IsScormModulePassed),
                IsTrainingHasScorm = g.Any(e => e.IsTrainingHasScorm),
                IsTrainingModulePassed = g.Any(e => e.IsTrainingModulePassed),
                IsNotRequireToPasse = g.All(e => e.IsNotRequireToPasse),
                Link = g.First().Link
            }).ToList();
        }
    }

}
