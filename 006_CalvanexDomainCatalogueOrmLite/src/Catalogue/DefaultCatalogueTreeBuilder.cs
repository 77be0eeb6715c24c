/*
 * Turns a flat set of material DTOs into a catalogue tree of container branches. Build hands each
 * material to AddMaterial, which sets lock and exam flags, may drop the material, and attaches it
 * to its parent obtained from AddBranch. AddBranch loads each ancestor once into a dictionary
 * shared across the whole build and links it to its own parent recursively. Parentless branches
 * become the roots, and SetMaterialsCount then fills in each branch's recursive total.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    using Calvanex.Domain.Catalogue.Catalogue;
    using Calvanex.Domain.Catalogue.Entities.Pseudo;
    using Calvanex.Domain.Catalogue.I18N;
    using Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto;
    using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
    using Calvanex.Domain.Catalogue.OrmLite.Content;
    using Calvanex.Domain.Catalogue.OrmLite.Schema;
    using JALNOTIX.Core.Extensions;
    using ServiceStack.OrmLite;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using ContainerBranchDto = Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto.ContainerBranchDto;
    using UserMaterialCategory = Calvanex.Domain.Catalogue.OrmLite.Schema.UserMaterialCategory;

    public class DefaultCatalogueTreeBuilder : ICatalogueTreeBuilder
    {
        /// <summary>
        /// This is a subclass hook. Returning false keeps a branch out of the dictionary and off
        /// its parent, so the branch and its materials never reach the returned tree.
        /// </summary>
        protected virtual bool ShouldGoDeeper(ContainerBranchDto branch)
        {
            return true;
        }

        /// <summary>
        /// Returns the cached branch when present; otherwise it loads the branch by id and throws
        /// if the row is missing. Every ParentId in the data must therefore resolve.
        /// </summary>
        private ContainerBranchDto AddBranch(IDbConnection db, int parentBranchId, IDictionary<int, ContainerBranchDto> result)
        {
            ContainerBranchDto res;
            if (result.TryGetValue(parentBranchId, out res))
            {
                return res;
            }

            res = db.GetById<ContainerBranchDto>(parentBranchId);
            if (res == null)
            {
                throw new InvalidOperationException("Consistency violation: branch#" + parentBranchId + " wasn't found");
            }

            // A positive category id takes the icon from that UserMaterialCategory; null or 0
            // keeps the loaded IconFileName.
            if (res.UserMaterialBranchCategoryId != null && res.UserMaterialBranchCategoryId > 0)
            {
                res.IconFileName = db.GetById<UserMaterialCategory>(res.UserMaterialBranchCategoryId).IconFileName;
            }

            var areasWithImgClasses = ExamAreaImageProvider.GetValues();
            string classImage;
            if (areasWithImgClasses.TryGetValue(res.Name, out classImage))
            {
                res.BranchImgClass = classImage;
            }

            if (ShouldGoDeeper(res))
            {
                // The branch is registered before walking up, so later calls for it hit the cache.
                // Because the cache returns early, AddNode links each branch to its parent only
                // once.
                result.Add(res.Id, res);
                if (res.ParentId != null)
                {
                    var parent = AddBranch(db, (int)res.ParentId, result);
                    parent.AddNode(res);

                    // Children of the two personal branches get the personal default class, which
                    // overrides any class matched by their own name.
                    if (parent.Name == PredefinedBranches.PersonalBranch || parent.Name == PredefinedBranches.PersonalNormativeBranch)
                    {
                        if (areasWithImgClasses.TryGetValue("default-icon-for-personal-courses", out classImage))
                        {
                            res.BranchImgClass = classImage;
                        }
                    }
                }
            }

            return res;
        }

        private void AddMaterial(IDbConnection db, MaterialBranchDto mb, CatalogueLockingPolicy lockingPolicy,
            IDictionary<int, ContainerBranchDto> result, CatalogueShowingPolicy showingPolicy)
        {
            // The lock is worked out first so that NoShowingLocked can drop locked materials before
            // anything else is set.
            mb.Locked = IsLockedBranch(mb, lockingPolicy);

            CheckIfShouldNotDemandPreliminaryExam(mb);

            if (mb.Locked && showingPolicy == CatalogueShowingPolicy.NoShowingLocked)
            {
                return;
            }

            // With zero or null questions or tickets, the exam-today flag is cleared to null.
            if (mb.QuestionsCount.GetValueOrDefault() == 0 || mb.TicketsCount.GetValueOrDefault() == 0)
            {
                mb.ExamCanBePassedToday = null;
            }

            // ParentId must be set, because casting a null int? throws InvalidOperationException.
            AddBranch(db, (int)mb.ParentId, result).AddMaterial(mb);
        }

        public WholeCatalogueDto Build(IDbConnection db, IEnumerable<MaterialBranchDto> selectedMaterialBranches, CatalogueLockingPolicy lockingPolicy,
            CatalogueShowingPolicy showingPolicy = default(CatalogueShowingPolicy))
        {
            var result = new Dictionary<int, ContainerBranchDto>();
            foreach (var mb in selectedMaterialBranches)
            {
                AddMaterial(db, mb, lockingPolicy, result, showingPolicy);
            }

            // Roots are the branches with a null ParentId, ordered by Order. Course codes come
            // from every selected material, including those dropped as locked, and this enumerates
            // the input a second time.
            var wholeCatalogue = new WholeCatalogueDto()
            {
                Nodes = result.Values.Where(v => v.ParentId == null).OrderBy(v => v.Order),
                CourseCodesWitoutVersion = selectedMaterialBranches.Select(v =>
                    MaterialVersionService.FetchCourseCodeWithoutVersion(v.Code)).ToList()
            };
            SetMaterialsCount(wholeCatalogue.Nodes);
            return wholeCatalogue;
        }

        /// <summary>
        /// Works depth-first: a branch's count is its own materials plus those of all its
        /// descendants. For example, a root with 2 materials and one child holding 3 gets 5, the
        /// child gets 3, and 5 is returned.
        /// </summary>
        private int SetMaterialsCount(IEnumerable<ContainerBranchDto> branches)
        {
            var result = 0;
            foreach (var branch in branches)
            {
                var materialsCount = 0;
                if (branch.Nodes?.Count > 0)
                {
                    materialsCount += SetMaterialsCount(branch.Nodes);
                }
                materialsCount += branch.Materials?.Count ?? 0;
                branch.MaterialsCount = materialsCount;
                result += materialsCount;
            }
            return result;
        }

        /// <summary>
        /// Null counts and flags read as 0 or false. NoTicketsAndScorms locks only when tickets,
        /// SCORMs and documents are all absent. NoLocking and any other value give false.
        /// </summary>
        private bool IsLockedBranch(MaterialBranchDto mb, CatalogueLockingPolicy lockingPolicy)
        {
            var result = false;
            switch (lockingPolicy)
            {
                case CatalogueLockingPolicy.NoQuestions:
                    result = mb.QuestionsCount.GetValueOrDefault() == 0;
                    break;

                case CatalogueLockingPolicy.NoTickets:
                    result = mb.TicketsCount.GetValueOrDefault() == 0;
                    break;

                case CatalogueLockingPolicy.NoTicketsAndScorms:
                    result = mb.TicketsCount.GetValueOrDefault() == 0 && !mb.HasScorms.GetValueOrDefault() && !mb.HasDocuments.GetValueOrDefault();
                    break;

                case CatalogueLockingPolicy.NoLocking:
                    break;
            }
            return result;
        }

        private static void CheckIfShouldNotDemandPreliminaryExam(MaterialBranchDto mb)
        {
            // Zero or null tickets mark the preliminary exam as not required.
            if (mb.TicketsCount.GetValueOrDefault() == 0)
            {
                mb.ExamReadiness = ExamReadiness.PreliminaryNotRequired;
            }
        }

        /// <summary>
        /// Returns the text before the first dot, so "ABC.2" gives "ABC"; a code without a dot is
        /// returned whole.
        /// </summary>
        private string GetCodeWithoutVersion(string code)
        {
            return code.Split('.')[0];
        }

        private IEnumerable<string> GetTreeCodes()
        {
            return JALNOTIX.Core.Properties.Settings.Default.TreeCodes.Split(';');
        }
    }
}
