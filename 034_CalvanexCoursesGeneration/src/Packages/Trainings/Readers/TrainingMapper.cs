/*
 * Turns the trainings and exercises returned by TrainingReader into TrainingInfo objects. Each
 * distinct exercise is rebuilt once into a new ExerciseDto with fresh Guids and stored by Code.
 * Every training then refers to those rebuilt objects, so its theme exercise Ids and its Exercises
 * list point at the same Ids. Ids are regenerated on every call.
 */
using Calvanex.Courses.Generation.Packages.Trainings.Models;
using Calvanex.Courses;
using Calvanex.Courses.Model.Dto;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Calvanex.Courses.Generation.Packages.Trainings.Readers
{
    public class TrainingMapper
    {
        public List<TrainingInfo> MapTrainingSourceToDto(IDictionary<TrainingFromSource, ICollection<ExerciseDto>> learningMaterials,
                                                         string exercisesWorkspacePath)
        {
            var trainDtos = new List<TrainingInfo>();
            // Distinct drops entries that compare equal, such as one exercise shared by several
            // trainings. ToDictionary throws ArgumentException if two remaining exercises share a
            // Code.
            var exercisesByCode = learningMaterials
                .Values
                .SelectMany(e => e)
                .Distinct()
                .ToDictionary(e => e.Code, e =>
                {
                    // Creates one Guid per distinct svg name. Variants on a.svg, a.svg and b.svg
                    // get two Guids, so the first two variants share an SvgId and the Svg array
                    // has two entries.
                    var svgIdByName = e.ExerciseVariants
                        .GroupBy(ev => ev.SvgName)
                        .ToDictionary(s => s.Key, s => Guid.NewGuid());

                    // Name becomes Title. Each svg path is built as workspace/FolderName/svgName,
                    // so FolderName must already be set by the reader.
                    return new ExerciseDto
                    {
                        Id = Guid.NewGuid(),
                        Code = e.Code,
                        Title = e.Name,
                        PlayerSettings = e.PlayerSettings,
                        ExerciseVariants = e.ExerciseVariants
                        .Select(ev => new ExerciseVariantDto
                        {
                            Id = Guid.NewGuid(),
                            SvgId = svgIdByName[ev.SvgName],
                            ExerciseType = ev.ExerciseType,
                            ExerciseVariantAreas = ev.ExerciseVariantAreas
                        })
                        .ToArray(),
                        Svg = svgIdByName.Select(s => new ExerciseSvg
                        {
                            Id = s.Value,
                            Path = Path.Combine(exercisesWorkspacePath, e.FolderName, s.Key)
                        })
                        .ToArray()
                    };
                });

            foreach (var item in learningMaterials.Keys)
            {
                // Reset for each training and incremented inside the Select lambda, which runs
                // during ToList, so themes are numbered 1, 2, 3 in source order.
                var themeNumber = 1;
                var training = new TrainingInfo
                {
                    Id = item.LearningMaterialId,
                    Timestamp = DateTime.Now,
                    Name = item.Name,
                    Code = $"{item.Code}.{item.Version}",
                    Version = item.Version,
                    Scorm = item.Scorm,
                    ExerciseVariantsCount = item.ExerciseVariantsCount,
                    AcceptableFailCount = item.AcceptableFailCount,
                    DontShuffleQuestions = item.DontShuffleQuestions,
                    MaterialNotRequireConfirm = item.MaterialNotRequireConfirm,
                    Themes = item
                        .Themes
                        .Select(tm =>
                        {
                            // Theme exercise names are looked up as codes with the dictionary's
                            // default case-sensitive comparer. A name with no exact matching code
                            // throws KeyNotFoundException.
                            var exTh = new TrainingThemeDto
                            {
                                Number = themeNumber++,
                                Title = tm.Title,
                                Exercises = tm.ExerciseNames.Select(e => exercisesByCode[e].Id).ToArray(),
                                Percent = tm.Percent
                            };
                            return exTh;
                        })
                        .ToList()
                };

                // Resolved through exercisesByCode so the list holds the rebuilt objects whose Ids
                // the themes reference.
                training.Exercises = learningMaterials[item].Select(e => exercisesByCode[e.Code]).ToList();
                training.Params.Add("exerciseVariantsCount", item.ExerciseVariantsCount.ToString());
                training.Params.Add("acceptableFailCount", item.AcceptableFailCount.ToString());
                training.IsTrainingIncludeIntoCourse = true;
                // The checksum is taken here, so nothing added to training after this point is covered
                // by it, including the Scorm params below.
                training.Checksum = ChecksumComputer.ComputeObjectHash(training.CloneWithoutExercisesAndThemes());

                // Scorm is null when the reader found no SCORM path, and the SCORM flags are then
                // left out of Params.
                if (item.Scorm != null)
                {
                    training.Params.Add("isResponsive", training.Scorm?.IsResponsive.ToString());
                    training.Params.Add("notRequireConfirm", training.Scorm?.NotRequireConfirm.ToString());
                }

                trainDtos.Add(training);
            }

            return trainDtos;
        }
    }
}
