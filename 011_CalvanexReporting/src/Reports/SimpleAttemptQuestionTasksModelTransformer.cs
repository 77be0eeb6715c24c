/*
 * Builds the data for a protocol of simple attempts. It copies the incoming values into a new
 * model, fetches attempts and their question tasks through the interpreter's shared helper, and
 * adds the protocol's header fields, the commission and the list of commissioners.
 */
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using static Calvanex.Reporting.Orl.OrlInterpreter;

namespace Calvanex.Reporting.Reports
{
    public class SimpleAttemptQuestionTasksModelTransformer : IModelTransformer
    {
        public Orl.OrlModel Transform(Orl.OrlModel orlModel)
        {
            var model = new Orl.OrlModel();
            foreach (var val in orlModel.Values)
            {
                model.Values.Add(val);
            }

            var nativeDbSqlConnection = new NativeDbConnectionBasedOnSessionManager();
            var commissioinsRepository = Repository.Of<Commission>();
            var commissionerRepository = Repository.Of<Commissioner>();

            // The helper reads the original model, not the copy, and returns attempts and attempt
            // question tasks that are stored under their own keys at the end.
            FetchAttemptWithAttemptQuestionTasksResult
                fetchedData = FetchAttemptWithAttemptQuestionTasks(orlModel, nativeDbSqlConnection, true);
 
            var baseProtocolModel = orlModel.ProtocolModel;
            // A missing commission id is stored as 0 under CommissionId, while the commission
            // lookup below still receives the nullable value.
            var commissionId = baseProtocolModel.CommissionId.GetValueOrDefault();

            model.Values["Number"] = baseProtocolModel.Number;
            model.Values["Date"] = baseProtocolModel.Date;
            model.Values["Company"] = baseProtocolModel.Company;
            model.Values["CompanyInn"] = baseProtocolModel.CompanyInn;
            model.Values["CommissionId"] = commissionId;
            model.Values["Commission"] = commissioinsRepository.GetById(baseProtocolModel.CommissionId);
            // Commissioners listed explicitly on the protocol take priority. When none are listed,
            // every commissioner belonging to the protocol's commission is used instead.
            if (baseProtocolModel.CommissionersIds != null && baseProtocolModel.CommissionersIds.Any())
            {
                model.Values["Commissioners"] = commissionerRepository.GetAll()
                    .Where(c => baseProtocolModel.CommissionersIds.Contains(c.Id)).ToList();
            }
            else
            {
                model.Values["Commissioners"] = commissionerRepository.GetAll().Where(c => c.Commission.Id == commissionId).ToList();
            }
            
            model.Values["Attempts"] = fetchedData.Attempts;
            model.Values["AttemptQuestionTasks"] = fetchedData.AttemptQuestionTasks;

            return model;
        }
    }
}
