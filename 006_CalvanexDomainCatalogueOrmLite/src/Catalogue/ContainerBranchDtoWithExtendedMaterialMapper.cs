/*
 * Maps a catalogue DTO tree recursively into the extended model. Each material gets its
 * express-test and exam links, exam-preparation access derived from profiles, questionnaire and
 * training flags, and study time text. MapMaterialsTreeToExtendedModel loads every profile once
 * into an id-to-access dictionary and passes it, with the URL helper, down the whole recursion.
 */
using System;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;
using ContainerBranchDto = Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto.ContainerBranchDto;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    public class ContainerBranchDtoWithExtendedMaterialMapper : IContainerBranchDtoWithExtendedMaterialMapper
    {
        private readonly IRepository<Profile, int> _repository;

        public ContainerBranchDtoWithExtendedMaterialMapper(IRepository<Profile, int> repository)
        {
            _repository = repository;
        }

        /// <inheritdoc />
        public List<ContainerBranchDtoWithExtendedMaterial> MapMaterialsTreeToExtendedModel(WholeCatalogueDto dto, Guid employeeId, int? profileId, UrlHelper urlHelper)
        {
            // ToDictionary throws if two profiles share an Id. The dictionary is built on each
            // call, so profile changes show on the next call.
            var preparationExamTestsAccessById = _repository.AsEnumerable().ToDictionary(e => e.Id, e => e.PreparationExamTestsAccess);
            var models = new List<ContainerBranchDtoWithExtendedMaterial>();
            foreach (var i in dto.Nodes)
            {
                models.Add(MapNewMaterialModel(i, employeeId, profileId, preparationExamTestsAccessById, urlHelper));
            }
            return models;
        }

        /// <summary>
        /// Производит маппинг исходника <see cref="ContainerBranchDto" /> в расширенный формат <see cref="ContainerBranchDtoWithExtendedMaterial" />
        /// </summary>
        /// <param name="parentNode">Родительский элемент</param>
        /// <param name="employeeId">Идентификатор сотрудника</param>
        private ContainerBranchDtoWithExtendedMaterial MapNewMaterialModel(ContainerBranchDto parentNode, Guid employeeId, int? profileId, Dictionary<int, bool> preparationExamTestsAccessById, UrlHelper urlHelper)
        {
            // The constructor sets scalar fields only. Each collection is created below only when
            // the source has one, so a null source list stays null and an empty one becomes an
            // empty list.
            var node = new ContainerBranchDtoWithExtendedMaterial(parentNode);
            if (parentNode.Materials != null)
            {
                node.materials = new List<MaterialBranchDtoExtended>();
                foreach (var material in parentNode.Materials)
                {
                    var mappedMaterial = new MaterialBranchDtoExtended(material);

                    //Формируем ссылки возвращенные клиету
                    string expressTestLink;
                    string testExamLink;
                    // The profileId route value is added only when it is set and positive; null, 0
                    // or a negative value gives links without it.
                    if (profileId != null && profileId.Value > 0)
                    {
                        expressTestLink = urlHelper.Action("Test", "ExpressTestOnCourse", new { materialId = mappedMaterial.id, profileId = profileId.Value });
                        testExamLink = urlHelper.Action("Test", "Examing", new { materialId = mappedMaterial.id, profileId = profileId.Value });
                    }
                    else
                    {
                        expressTestLink = urlHelper.Action("Test", "ExpressTestOnCourse", new { materialId = mappedMaterial.id });
                        testExamLink = urlHelper.Action("Test", "Examing", new { materialId = mappedMaterial.id });
                    }

                    mappedMaterial.ExpressTestLink = expressTestLink;
                    mappedMaterial.TestExamLink = testExamLink;
                    if (material.ProfileIds != null && material.ProfileIds.Length > 0)
                    {
                        // True when any listed profile has access: ProfileIds [3, 7] with {3:
                        // false, 7: true} gives true. Ids missing from the dictionary are ignored.
                        mappedMaterial.PreparationExamTestsAccess = preparationExamTestsAccessById.Where(x => material.ProfileIds.Contains(x.Key)).Any(x => x.Value);
                    }
                    else
                    {
                        mappedMaterial.PreparationExamTestsAccess = false;
                    }

                    // A null IsQuestionnaire counts as false.
                    mappedMaterial.IsQuestionnaire = material.IsQuestionnaire != null && material.IsQuestionnaire.Value;
                    // Training is decided only by the file extension, compared case-sensitively,
                    // so "x.ETP" is not a training. A null FileName throws here.
                    mappedMaterial.IsTraining = material.FileName.EndsWith(".etp");
                    mappedMaterial.StudyTime = material.StudyTime;
                    // A missing study time gives an empty string.
                    mappedMaterial.StudyTimeAsString = material.StudyTime == null ? string.Empty : FormatSpentTimeAsHours(material.StudyTime.Value);
                    node.materials.Add(mappedMaterial);
                }
            }

            if (parentNode.Nodes != null)
            {
                node.nodes = new List<ContainerBranchDtoWithExtendedMaterial>();
                foreach (var i in parentNode.Nodes)
                {
                    node.nodes.Add(MapNewMaterialModel(i, employeeId, profileId, preparationExamTestsAccessById, urlHelper));
                }
            }
            return node;
        }

        private static string FormatSpentTimeAsHours(TimeSpan time)
        {
            // Whole hours come from TotalHours, not Hours, so days are folded in. For 1 day 2 h 30
            // min, 26 and 30 become the two format arguments of the localized TotalTime string.
            var hours = (int)Math.Floor(time.TotalHours);
            return string.Format(global::Calvanex.I18N.Calvanex.Prepare.TotalTime, hours, time.Minutes);
        }
    }
}
