/*
 * Strips course modules whose linked material is missing from preparation events and their
 * results, and drops events left with nothing to prepare. GetBadLinks gathers the foreign links of
 * course material themes, looks them up through the repository for the configured node, and
 * returns the codes whose record has no file name or whose file is absent under the courses path.
 * The static ExcludeBadItemsFromCourseMaterialThemes overload then replaces each theme's
 * instruction and training module lists with copies that omit modules whose link names one of
 * those codes. The public methods always call GetBadLinks first and filter only when it returns
 * codes. The repository and node id are set once in the constructor and only read afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Calvanex.Core;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Catalogue
{
    public class ActualMaterialForEventsService : IActualMaterialForEventsService
    {
        /// <summary>
        /// Queried once per GetBadLinks call, with the collected links and _nodeId as parameters.
        /// </summary>
        private readonly IReadOnlyDisconnectedEntityRepositoryWithParams<MaterialFileWithCode, MaterialCodesAndNode>
            _repo;

        private readonly Guid _nodeId;

        public ActualMaterialForEventsService(
            IReadOnlyDisconnectedEntityRepositoryWithParams<MaterialFileWithCode, MaterialCodesAndNode> repo,
            Guid                                                                                        nodeId)
        {
            _repo   = repo;
            _nodeId = nodeId;
        }

        /// <summary>
        /// Returns the non-preparation events unchanged, plus the preparation events that still
        /// have a theme. Course theme objects taken from Settings are filtered in place even when
        /// updateThemesContent is false; UpdateSettings is called only when it is true.
        /// </summary>
        public IEnumerable<AdditionalEvent> GetActualEventsWithRequiredPreparationConfirmation(
            IList<AdditionalEvent> additionalEvents, bool updateThemesContent)
        {
            // Preparation events are appended after this list, so the result is not in input
            // order.
            var actualEvents = additionalEvents.Where(x => x.Type != AdditionalEventType.Preparation).ToList();
            foreach (var additionalEvent in additionalEvents.Where(x => x.Type == AdditionalEventType.Preparation))
            {
                var hasThemes = false;
                var trainingThemes = additionalEvent.Settings.MaterialThemes.OfType<PrepareTrainingMaterialTheme>()
                    .ToList();
                // A training theme keeps the event as it is, without checking its course themes.
                // This also means trainingThemes is always empty inside the else branch.
                if (trainingThemes.Any())
                {
                    hasThemes = true;
                }
                else
                {
                    var courseThemes =
                        additionalEvent.Settings.MaterialThemes.OfType<PrepareCourseMaterialTheme>().ToList();
                    if (courseThemes.Any())
                    {
                        ExcludeBadItemsFromCourseMaterialThemes(courseThemes);
                        var coursesThemesWithModules =
                            courseThemes.Where(x => x.ModulesCount() > 0).ToList();

                        if (coursesThemesWithModules.Any())
                        {
                            hasThemes = true;
                            if (updateThemesContent)
                            {
                                var settings = additionalEvent.Settings;
                                // The rebuilt list holds only course themes that still have
                                // modules. Themes of any other type are not carried over into the
                                // new settings.
                                var materialThemes = trainingThemes.Cast<IPassedMaterialTheme>().ToList();
                                materialThemes.AddRange(coursesThemesWithModules.Cast<IPassedMaterialTheme>());
                                settings.MaterialThemes = materialThemes;
                                additionalEvent.UpdateSettings(settings);
                            }
                        }
                    }
                }

                if (hasThemes)
                {
                    actualEvents.Add(additionalEvent);
                }
            }

            return actualEvents;
        }

        /// <summary>
        /// Returns without changes when no bad code is found, so themes with no foreign links
        /// trigger no repository call.
        /// </summary>
        public void ExcludeBadItemsFromCourseMaterialThemes(IList<PrepareCourseMaterialTheme> courseMaterialThemes)
        {
            var courseCodesWithoutFileNames = GetBadLinks(courseMaterialThemes);
            if (!courseCodesWithoutFileNames.Any())
            {
                return;
            }

            ExcludeBadItemsFromCourseMaterialThemes(courseMaterialThemes, courseCodesWithoutFileNames);
        }

        /// <summary>
        /// Event course themes are filtered, and result modules are either removed or passed
        /// depending on autoPassBadThemed. Preparation events with no remaining theme are removed
        /// from the caller's list. If no bad code is found, the method returns early and removes no
        /// event, even one that has no themes.
        /// </summary>
        public void ExcludeBadItemsFromEventsAndResults(List<AdditionalEvent>              additionalEvents,
                                                        List<AdditionalEventResultSchema>  additionalEventResults,
                                                        bool                               autoPassBadThemed = false)
        {
            var itemsForRemove = new List<AdditionalEvent>();

            var courseThemes =
                additionalEvents.Where(x => x.Type == AdditionalEventType.Preparation)
                    .SelectMany(x => x.Settings.MaterialThemes.OfType<PrepareCourseMaterialTheme>())
                    .ToList();

            // A result is used only if it has JSON settings and belongs to one of the given
            // events.
            var validAdditionalEventResult = additionalEventResults.Where(x =>
                    !string.IsNullOrEmpty(x.JsonSettings) && additionalEvents.Any(e => e.Id == x.ConcreteAdditionalEvent))
                .ToList();

            var courseThemesFromCourseEventResults =
                validAdditionalEventResult.SelectMany(x =>
                    x.Settings.MaterialThemes.OfType<PrepareCourseMaterialTheme>()).ToList();

            // Event and result themes are pooled so that one repository lookup covers both.
            courseThemesFromCourseEventResults.AddRange(courseThemes);

            var courseCodesWithoutFileNames = GetBadLinks(courseThemesFromCourseEventResults);

            if (!courseCodesWithoutFileNames.Any())
            {
                return;
            }

            // Only the event themes are filtered here. The result themes are handled in the loop
            // below.
            ExcludeBadItemsFromCourseMaterialThemes(courseThemes, courseCodesWithoutFileNames);

            // For example, code "C1" becomes "/C1/", which is matched as a path segment inside
            // links that contain a slash.
            var courseCodesWithoutFileNamesIncludeSeparators = courseCodesWithoutFileNames.Select(x => "/" + x + "/");

            foreach (var additionalEvent in additionalEvents.Where(x => x.Type == AdditionalEventType.Preparation))
            {
                var hasThemes = false;
                if (additionalEvent.Settings.MaterialThemes.OfType<PrepareTrainingMaterialTheme>().ToList().Any())
                {
                    hasThemes = true;
                }
                else if (additionalEvent.Settings.MaterialThemes.OfType<PrepareCourseMaterialTheme>().ToList().Any(x =>
                             courseThemes.FirstOrDefault(c => c.ThemeId == x.ThemeId)?.ModulesCount() > 0))
                {
                    hasThemes = true;
                }

                if (!hasThemes)
                {
                    // Removals are collected here and applied at the end, so additionalEvents is
                    // not modified while it is being enumerated.
                    itemsForRemove.Add(additionalEvent);
                }
            }

            foreach (var additionalEventResult in validAdditionalEventResult)
            {
                var resultCourseThemes =
                    additionalEventResult.Settings.MaterialThemes.OfType<PrepareCourseMaterialTheme>().ToList();

                var trainingThemes =
                    additionalEventResult.Settings.MaterialThemes.OfType<PrepareTrainingMaterialTheme>().ToList();


                // The modules in each result's course themes are handled by the same link rule as
                // in the static overload.
                foreach (var courseTheme in resultCourseThemes)
                {
                    if (courseTheme.InstructionModules != null && courseTheme.InstructionModules.Any())
                    {
                        // In auto-pass mode, matching modules are marked passed instead of being
                        // removed. For example, link "C1" or "lib/C1/index.html" matches code
                        // "C1", but "C1/index.html" does not, because it has no leading slash. An
                        // empty link is never passed.
                        if (autoPassBadThemed)
                        {
                            foreach (var module in courseTheme.InstructionModules
                                         .Where(x =>
                                         {
                                             if (!string.IsNullOrEmpty(x.Link))
                                             {
                                                 return x.Link.IndexOf('/') <= -1 ? 
                                                     courseCodesWithoutFileNames.Any(q => x.Link == q) :
                                                     courseCodesWithoutFileNamesIncludeSeparators.Any(q =>
                                                         !(x.Link.IndexOf(q) == -1));
                                             }

                                             return false;
                                         }))
                            {
                                module.Pass();
                            }
                        }
                        else
                        {
                            // Keeps modules that match no bad code. A module with an empty link is
                            // always kept.
                            courseTheme.InstructionModules = courseTheme.InstructionModules.Where(x =>
                            {
                                if (!string.IsNullOrEmpty(x.Link))
                                {
                                    return x.Link.IndexOf('/') <= -1 ? 
                                        courseCodesWithoutFileNames.All(q => x.Link != q) :
                                        courseCodesWithoutFileNamesIncludeSeparators.All(q => x.Link.IndexOf(q) == -1);
                                }

                                return true;
                            }).ToList();
                        }
                    }

                    // Training modules follow the same rule as instruction modules above.
                    if (courseTheme.TrainingModules != null && courseTheme.TrainingModules.Any())
                    {
                        if (autoPassBadThemed)
                        {
                            foreach (var module in courseTheme.TrainingModules
                                         .Where(x =>
                                         {
                                             if (!string.IsNullOrEmpty(x.Link))
                                             {
                                                 return x.Link.IndexOf('/') <= -1 ? 
                                                     courseCodesWithoutFileNames.Any(q => x.Link == q) :
                                                     courseCodesWithoutFileNamesIncludeSeparators.Any(q =>
                                                         !(x.Link.IndexOf(q) == -1));
                                             }

                                             return false;
                                         }))
                            {
                                module.Pass();
                            }
                        }
                        else
                        {
                            courseTheme.TrainingModules = courseTheme.TrainingModules.Where(x =>
                            {
                                if (!string.IsNullOrEmpty(x.Link))
                                {
                                    return x.Link.IndexOf('/') <= -1 ? 
                                        courseCodesWithoutFileNames.All(q => x.Link != q) :
                                        courseCodesWithoutFileNamesIncludeSeparators.All(q => x.Link.IndexOf(q) == -1);
                                }

                                return true;
                            }).ToList();
                        }
                    }
                }

                // Settings are rebuilt from training themes followed by course themes, dropping
                // themes of any other type. This runs for every valid result, even when nothing
                // matched.
                var settings = additionalEventResult.Settings;
                var materialThemes = trainingThemes.Cast<IPassedMaterialTheme>().ToList();
                materialThemes.AddRange(resultCourseThemes.Cast<IPassedMaterialTheme>());
                settings.MaterialThemes = materialThemes;
                additionalEventResult.UpdateSettings(settings);
            }

            // Removal is by Id, so every entry sharing the Id of a removed event goes too.
            additionalEvents.RemoveAll(x => itemsForRemove.Any(n => n.Id == x.Id));
        }

        /// <summary>
        /// Returns the material codes that count as bad. If the themes have no foreign links, it
        /// returns an empty list without querying the repository.
        /// </summary>
        private IList<string> GetBadLinks(IList<PrepareCourseMaterialTheme> courseMaterialThemes)
        {
            var links = courseMaterialThemes.SelectMany(e => e.GetForeignLinks()).ToList();
            if (!links.Any())
            {
                return new List<string>();
            }

            var materials = _repo.GetAll(new MaterialCodesAndNode {Links = links, NodeId = _nodeId});
            // A record with an empty file name is bad without any disk check.
            var courseCodesWithoutFileNames = materials.Where(x => string.IsNullOrEmpty(x.FileName)).Select(x => x.Code).ToList();
            var materialsWithFiles = materials.Where(x => !string.IsNullOrEmpty(x.FileName));
            var pathForCheckExistFiles = CalvanexPaths.Default.Courses;

            foreach (var materialWithFile in materialsWithFiles)
            {
                // Path.Combine returns FileName unchanged when it is rooted, so an absolute file
                // name is checked where it points rather than under the courses path.
                if (!File.Exists(Path.Combine(pathForCheckExistFiles, materialWithFile.FileName)))
                {
                    // A code is added once for each record whose file is missing, so the returned
                    // list can repeat codes.
                    courseCodesWithoutFileNames.Add(materialWithFile.Code);
                }
            }
            return courseCodesWithoutFileNames;
        }

        /// <summary>
        /// Replaces each theme's module lists in place. The caller's theme objects change, and the
        /// list itself does not.
        /// </summary>
        private static void ExcludeBadItemsFromCourseMaterialThemes(IList<PrepareCourseMaterialTheme> courseMaterialThemes,
                                                                    ICollection<string>                      courseCodesWithoutFileNames)
        {
            // Guards direct calls from ExcludeBadItemsFromEventsAndResults. Without it, every
            // module would be re-listed even though nothing is bad.
            if (!courseCodesWithoutFileNames.Any())
            {
                return;
            }

            var courseCodesWithoutFileNamesIncludeSeparators = courseCodesWithoutFileNames.Select(x => "/" + x + "/");

            foreach (var courseTheme in courseMaterialThemes)
            {
                if (courseTheme.InstructionModules != null && courseTheme.InstructionModules.Any())
                {
                    courseTheme.InstructionModules = courseTheme.InstructionModules.Where(x =>
                    {
                        if (!string.IsNullOrEmpty(x.Link))
                        {
                            // A link without '/' must equal a code to be dropped, while a link
                            // with '/' is dropped if it contains "/code/" anywhere.
                            return x.Link.IndexOf('/') <= -1 ? 
                                courseCodesWithoutFileNames.All(q => x.Link != q) :
                                courseCodesWithoutFileNamesIncludeSeparators.All(q => x.Link.IndexOf(q) == -1);
                        }
                        // Modules with no link cannot name a material, so they are kept.
                        return true;
                    }).ToList();
                }

                // Null or empty training module lists are left as they are, just like instruction
                // modules.
                if (courseTheme.TrainingModules != null && courseTheme.TrainingModules.Any())
                {
                    courseTheme.TrainingModules = courseTheme.TrainingModules.Where(x =>
                    {
                        if (!string.IsNullOrEmpty(x.Link))
                        {
                            return x.Link.IndexOf('/') <= -1 ? 
                                courseCodesWithoutFileNames.All(q => x.Link != q) :
                                courseCodesWithoutFileNamesIncludeSeparators.All(q => x.Link.IndexOf(q) == -1);
                        }
                        return true;
                    }).ToList();
                }
            }
        }
    }
}
