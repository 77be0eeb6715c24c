/*
 * Fills a profiles protocol model for proctoring. It reads the profile results selected by a
 * filter that is derived from the model itself and sorts them by employee full name. It also adds
 * header values, the commission and its commissioners. The input model is updated in place and
 * returned.
 */
using System.Linq;
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Reporting.Orl;
using Calvanex.Reporting.Services;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Reporting.Protocols
{
    public class ProfileResultProctoringProtocolTransformer : IModelTransformer
    {
        public OrlModel Transform(OrlModel orlModel)
        {
            var profileResultSchemaFilter = FilterGeneratorService.GenerateProfileResultSchemaFilter(orlModel);

            var profileResultSchemaRepositoryConnection = new NativeDbConnectionBasedOnSessionManager();
            var profileResultSchemaRepository =
                new DisconnectedProfileResultSchemaRepositoryWithProctoring(profileResultSchemaRepositoryConnection);

            // Surname, name and third name are joined with spaces, so the results sort by full
            // name with the surname first.
            var profileResults = profileResultSchemaRepository
                .GetAll(profileResultSchemaFilter)
                .OrderBy(e => string.Join(" ", e.Employee.Surname, e.Employee.Name, e.Employee.ThirdName))
                .ToList();

            var baseProtocolModel = orlModel.ProfilesProtocolModel;
            // A missing commission id becomes 0. That value is stored in the model and used to
            // match commissioners, while GetById receives the nullable id.
            var commissionId = baseProtocolModel.CommissionId.GetValueOrDefault();
            var commissionRepo = Repository.Of<Commission>();
            var commissionerRepo = Repository.Of<Commissioner>();

            orlModel.Values["Number"] = baseProtocolModel.Number;
            orlModel.Values["Date"] = baseProtocolModel.Date;
            orlModel.Values["Company"] = baseProtocolModel.Company;
            orlModel.Values["CompanyInn"] = baseProtocolModel.CompanyInn;
            orlModel.Values["CommissionId"] = commissionId;
            orlModel.Values["Commission"] = commissionRepo.GetById(baseProtocolModel.CommissionId);
            orlModel.Values["ProfileResults"] = profileResults;
            // Commissioners picked explicitly on the protocol take precedence. If none were
            // picked, every commissioner whose commission id equals commissionId is listed.
            if (baseProtocolModel.CommissionersIds != null && baseProtocolModel.CommissionersIds.Any())
                orlModel.Values["Commissioners"] =
                    commissionerRepo
                        .GetAll()
                        .Where(c => baseProtocolModel.CommissionersIds.Contains(c.Id))
                        .ToList();
            else
                orlModel.Values["Commissioners"] = commissionerRepo
                    .GetAll()
                    .Where(c => c.Commission.Id == commissionId)
                    .ToList();

            return orlModel;
        }
    }
}
