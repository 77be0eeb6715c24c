/*
 * Builds a two-level catalogue tree from user material branches generated from normatives and
 * writes it out with the catalogue serializer. Export creates one root branch, groups the input by
 * profession using ProfessionComparer, and adds a second-level branch per group that holds one
 * material branch per input item. The virtual methods let subclasses change how each level is
 * built. Export passes a shared order counter by reference so that profession branches receive
 * consecutive order values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Simple;
using Calvanex.Domain.Catalogue.I18N;
using Calvanex.Domain.Catalogue.Normatives;

namespace Calvanex.Domain.Catalogue.OrmLite.Normatives
{
    public class OrmLiteExcerptCatalogueExporter : IExcerptCatalogueExporter
    {
        public OrmLiteExcerptCatalogueExporter(ICatalogueSerializer catalogueSerializer)
        {
            if (catalogueSerializer == null)
            {
                throw new ArgumentNullException("catalogueSerializer");
            }

            _catalogueSerializer = catalogueSerializer;
        }

        /// <summary>
        /// The root uses a predefined name and a fixed GUID, so it has the same identity on every
        /// export.
        /// </summary>
        protected virtual ContainerBranch CreateRootBranch()
        {
            return new SimpleContainerBranch
            {
                Name = PredefinedBranches.PersonalNormativeBranch,
                UniqueId = new Guid(PredefinedCatalogueBranchesProviderBase.PersonalNormativeBranchGuid),
                Order = 0
            };
        }

        /// <summary>
        /// For a profession branch, the current order value is used and then incremented, so
        /// starting from 1, three professions get 1, 2 and 3. The null-profession branch consumes
        /// no number; it gets a predefined name, a fixed GUID and the highest possible Order.
        /// Profession branches get a fresh random GUID, so their ids differ between exports.
        /// </summary>
        protected virtual SimpleContainerBranch CreateSecondLevelBranch(ContainerBranch parent, Profession profession,
                                                                        ref int order)
        {
            var result = new SimpleContainerBranch(parent);
            if (profession == null)
            {
                result.Name = PredefinedBranches.PersonalNormativeDefaultSubBranch;
                result.UniqueId = new Guid(PredefinedCatalogueBranchesProviderBase.PersonalNormativeDefaultSubBranchGuid);
                result.Order = Int32.MaxValue;
            }
            else
            {
                result.Name = profession.Name;
                result.UniqueId = Guid.NewGuid();
                result.Order = order++;
            }

            return result;
        }

        /// <summary>
        /// Materials are sorted by name and numbered from 1 within each branch. Each becomes a
        /// Course with the same code and name, and its Area holds the source branch's UniqueId as a
        /// string.
        /// </summary>
        protected virtual void PopulateMaterials(ContainerBranch examArea,
                                                 IEnumerable<GeneratedFromNormativesUserMaterialBranch> materials)
        {
            var order = 1;
            foreach (var mb in materials.OrderBy(m => m.Name))
            {
                var course = new Course
                {
                    Code = mb.Code,
                    Name = mb.Name
                };
                var materialBranch = new SimpleMaterialBranch(course, examArea)
                {
                    Area = mb.UniqueId.ToString(),
                    Code = course.Code, 
                    Name = course.Name, 
                    Order = order++
                };
                examArea.SubNodes.Add(materialBranch);
            }
        }

        public void Export(IEnumerable<GeneratedFromNormativesUserMaterialBranch> branches, Stream output)
        {
            var rootBranch = CreateRootBranch();
            var profComparer = new ProfessionComparer();
            // The same comparer drives both grouping and ordering, so professions it treats as
            // equal share one branch.
            var groups = branches.GroupBy(b => b.Profession, profComparer).OrderBy(b => b.Key, profComparer);

            var order = 1;
            foreach (var professionBranchGroup in groups)
            {
                var secondLevelBranch = CreateSecondLevelBranch(rootBranch, professionBranchGroup.Key, ref order);
                PopulateMaterials(secondLevelBranch, professionBranchGroup);
                rootBranch.SubNodes.Add(secondLevelBranch);
            }
            // The serializer takes a collection of roots, so the single root is wrapped in an
            // array.
            _catalogueSerializer.Serialize(new[]{rootBranch}, output);
        }

        private ICatalogueSerializer _catalogueSerializer;
    }
}
