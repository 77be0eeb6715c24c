/*
 * Fills an attempts protocol model with header values, the commission and its members, the
 * profiles with their materials, and the cached employee profile results. One filter, built from
 * the request, drives both repository reads, so the materials and the results are selected by the
 * same criteria. The input model is updated in place and returned.
 */
using System.Collections.Generic;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using System.Linq;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Reporting.Orl;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using ServiceStack.Text;
using Calvanex.Core;

namespace Calvanex.Reporting.Protocols
{
    public class ProfileAttemptsProtocolTransformer : IModelTransformer
    {
        public OrlModel Transform(Reporting.Orl.OrlModel model)
        {
            var protocolConnection = new NativeDbConnectionBasedOnSessionManager();
            var repo = new DisconnectedProfileMaterialsRepository(protocolConnection);
            // The results repository is also given the exam-areas list read from the configured
            // file path.
            var profileResultsRepo = new DisconnectedCachedEmployeeProfileResultsRepository(protocolConnection, new XmlExamAreasListProvider(CalvanexPaths.Default.ExamAreasListFile));
            CachedEmployeeProfileResults filter;
            // In select-all mode the attempt list stays empty: version-2 protocols are found by
            // their strict protocol number and other protocols by their operation id. Otherwise
            // only the listed attempts are read, and the range bounds are cleared.
            if (model.ProtocolModel.AllEntities)
            {
                filter =
                    model.ProtocolModel.ProtocolIsV2
                        ? new CachedEmployeeProfileResults
                        {
                            AttemptIds = new System.Guid[] {},
                            StrictProtocolNumber = model.ProtocolModel.StrictProtocolNumber,
                            AllEntities = true
                        }
                        : new CachedEmployeeProfileResults
                        {
                            AttemptIds = new System.Guid[] {},
                            OperationId = model.ProtocolModel.OperationId,
                            AllEntities = true
                        };
            }
            else
            {
                filter = new CachedEmployeeProfileResults
                {
                    AttemptIds = model.ProtocolModel.Attempts.ToArray(),
                    AllEntities = false,
                    RangeBegin = null,
                    RangeEnd = null
                };
            }

            // Rows are grouped on profile id together with name, alternative name and learning
            // duration, so each distinct combination becomes one MetaProfile. Profiles are ordered
            // by name, and the materials inside each profile are ordered by material code.
            var profileMaterials = repo
                .GetAll(filter)
                .GroupBy(pm => new {pm.ProfileId, pm.ProfileName, pm.ProfileLearningDurationInHours, pm.ProfileAlternativeName})
                .OrderBy(pm => pm.Key.ProfileName)
                .Select(g => new MetaProfile()
                {
                    Name = g.Key.ProfileName,
                    AlternativeName = g.Key.ProfileAlternativeName,
                    LearningDurationInHours = g.Key.ProfileLearningDurationInHours,
                    Materials = g.OrderBy(pm => pm.MaterialCode)
                        .Select(pm => new MetaMaterial()
                        {
                            Code = pm.MaterialCode,
                            Name = pm.MaterialName
                        })
                        .ToList()
                })
                .ToList();
            ICollection<CachedEmployeeProfileResult> profileResults = profileResultsRepo.GetAll(filter);

            var baseProtocolModel = model.ProtocolModel;

            // A missing commission id becomes 0. That value is stored in the model and is used for
            // the commissioner match below, while the commission lookup still receives the
            // nullable id.
            var commissionId = baseProtocolModel.CommissionId.GetValueOrDefault();

            var commissionRepo = Repository.Of<Commission>();
            var commissionerRepo = Repository.Of<Commissioner>();

            model.Values["Number"] = baseProtocolModel.Number;
            model.Values["Date"] = baseProtocolModel.Date;
            model.Values["Company"] = baseProtocolModel.Company;
            model.Values["CommissionId"] = commissionId;
            model.Values["Commission"] = commissionRepo.GetById(baseProtocolModel.CommissionId);
            // Commissioners picked explicitly on the protocol take precedence. If none were
            // picked, every commissioner whose commission id equals commissionId is listed.
            if (baseProtocolModel.CommissionersIds != null && baseProtocolModel.CommissionersIds.Any())
                model.Values["Commissioners"] = commissionerRepo.GetAll().Where(c => baseProtocolModel.CommissionersIds.Contains(c.Id)).ToList();
            else
                model.Values["Commissioners"] = commissionerRepo.Where(c => c.Commission.Id == commissionId).ToList();

            model.Values["ProfileMaterials"] = profileMaterials;
            model.Values["ProfileResults"] = profileResults.ToList();

            return model;
        }
    }
}
