/*
 * Fills the model values used by an employee training request document for one study flow. It sets
 * header fields: a Russian-formatted date, request and contract numbers, contact details with a
 * shortened contact name, and the company name from distribution info. It then loads the study
 * flow, groups its profiles' courses by exam area, and resolves readable "code name" labels for
 * areas and courses. Finally it crosses each training request from the repository with each exam
 * area to produce the document rows. The header values are always set, and the rows list is always
 * set, possibly empty.
 */
using Calvanex.Core;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.OrmLite;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue;
using Calvanex.Domain.Catalogue.OrmLite.Repositories;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Reporting.Orl;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Security;
using ServiceStack.OrmLite;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Reporting.Reports
{
	public class EmployeeTrainingRequestModelTransformer : IModelTransformer
	{
		public OrlModel Transform(OrlModel model)
		{
            var connection = new NativeDbConnectionBasedOnSessionManager();
            var repository = new DisconnectedEmployeeTrainingRequestRepository(connection);

            var filter = new EmployeeTrainingFilter();

            filter.StudyFlowId = model.StudyFlowRequestModel.StudyFlowId;
            filter.SortAsc = model.StudyFlowRequestModel.SortAsc;

            // The employee filter is set only when ids are given. Otherwise the filter's
            // EmployeeIds keeps its default.
            if (model.StudyFlowRequestModel.EmployeeIds.Any())
                filter.EmployeeIds = model.StudyFlowRequestModel.EmployeeIds;

            var requests = repository.GetAll(filter);
            // The "dd" part of the ru-RU formatted text is removed, so the day appears only as the
            // unpadded DateTime.Now.Day in quotes, followed by the month name, the year and "г".
            model.Values["Date"] = "от \"" + DateTime.Now.Day + "\" " + DateTime.Now.ToString("ddMMMM yyyy", System.Globalization.CultureInfo.CreateSpecificCulture("ru-RU")).Remove(0, 2) + "г";
            model.Values["Number"] = "№ " + model.StudyFlowRequestModel.RequestNumber;
            // Blanks are placeholders to be filled in by hand: a missing contract number prints as
            // underscores, and a missing date prints as "20___".
            model.Values["ContractInfo"] = "к договору № " + (!String.IsNullOrEmpty(model.StudyFlowRequestModel.ContractNumber) ? model.StudyFlowRequestModel.ContractNumber : "_________")
                + " от " + (model.StudyFlowRequestModel.ContractDate.HasValue ? model.StudyFlowRequestModel.ContractDate.Value.ToString("dd.MM.yyyy") : "20___") + " г.";
            // Both keys start as the full name. ShortNameContact is then replaced below only when
            // a name is present.
            model.Values["FullNameContact"] = model.Values["ShortNameContact"] = model.StudyFlowRequestModel.FullNameContact;

            if (!String.IsNullOrEmpty(model.StudyFlowRequestModel.FullNameContact))
            {
                var splitedFullName = model.StudyFlowRequestModel.FullNameContact.Trim().Split(' ');
                // Three parts "Surname Given Patronymic" become "Surname G.P.", and two parts
                // become "Surname G.". Any other count keeps the trimmed full name.
                model.Values["ShortNameContact"] = splitedFullName.Length == 3 ?
                    (splitedFullName[0] + " " + splitedFullName[1].Substring(0, 1) + "." + splitedFullName[2].Substring(0, 1) + ".") :
                    splitedFullName.Length == 2 ?
                        splitedFullName[0] + " " + splitedFullName[1].Substring(0, 1) + "." :
                        model.StudyFlowRequestModel.FullNameContact.Trim();
            }

            model.Values["EmailContact"] = model.StudyFlowRequestModel.EmailContact;
            model.Values["PhoneNumberContact"] = model.StudyFlowRequestModel.PhoneNumberContact;
            model.Values["AppointmentContact"] = model.StudyFlowRequestModel.AppointmentContact;
            var distributionInfo = new FileSystemDistributionInfoProvider("Calvanex");
            model.Values["CompanyContact"] = distributionInfo.Get().CompanyName;
            
            // Both values start as empty strings, and nothing later in this method assigns them
            // again.
            model.Values["ExamAreas"] = model.Values["Courses"] = "";
            // If no study flow matches, courseNamesByExamArea stays empty and the module check
            // below is never reached.
            var studyFlow = Repository.Of<StudyFlow, Guid>().Where(sf => sf.Id == model.StudyFlowRequestModel.StudyFlowId).FirstOrDefault();
            var courseNamesByExamArea = new Dictionary<string, List<string>>();
            if (studyFlow != null)
            {
                var examAreasProvider = new CachedExamAreasListProvider(new XmlExamAreasListProvider(CalvanexPaths.Default.ExamAreasListFile));

                // The course repository needs the materials module's context and database
                // provider, so running under any other module fails here.
                var executingModule = PContext.ExecutingModule as CalvanexMaterialsModule;
                if (executingModule == null) throw new InvalidOperationException("Can be used only with CalvanexMaterialsModule");

                var factory = DbConnectionFactoryFactoryResolver.ResolveBy(executingModule.Context.DatabaseProvider).Create();
                var courseRepository = new OrmLiteCourseRepository(
                   executingModule.Context.NodeData,
                   factory,
                   executingModule.Materials.CourseRepository,
                   new OrmLiteNodeRepository(factory));

                var coursesByExamArea = new Dictionary<string, List<ProfileCourse>>();
                // Profiles without exam areas add nothing. A profile with areas but no courses
                // still creates an empty list for each of its areas.
                foreach (var profile in studyFlow.Profiles)
                {
                    if (profile.ExamAreas != null && profile.ExamAreas.Any())
                    {
                        foreach (var examArea in profile.ExamAreas)
                        {
                            if (!coursesByExamArea.ContainsKey(examArea))
                                coursesByExamArea.Add(examArea, new List<ProfileCourse>());

                            if (profile.Courses != null && profile.Courses.Any())
                                coursesByExamArea[examArea].AddRange(profile.Courses.Except(coursesByExamArea[examArea]));
                        }
                    }
                }
                // Only the areas the provider knows and the grouping uses are kept, each labelled
                // "code name".
                var examAreaNameByCode = examAreasProvider.GetAreas().Where(a => coursesByExamArea.ContainsKey(a.Code)).ToDictionary(a => a.Code, a => a.Code + " " + a.Name);
                var courseNameByMaterialId = courseRepository.GetCoursesByMaterialIds(coursesByExamArea.SelectMany(e => e.Value).Select(e => e.MaterialId).ToList()).ToDictionary(c => c.MaterialId, c => c.Code + " " + c.Name);
                foreach (var kvp in coursesByExamArea)
                {
                    // Both indexers expect every grouped area code and every course MaterialId to
                    // have been resolved above. The row order follows the dictionary's enumeration
                    // order.
                    courseNamesByExamArea.Add(examAreaNameByCode[kvp.Key], kvp.Value.Select(c => courseNameByMaterialId[c.MaterialId]).ToList());
                }
            }

            // No requests yields an empty row list, even when areas were collected.
            if (!requests.Any())
            {
                model.Values["EmployeeTrainingRequests"] = new List<EmployeeTrainingRequest>();
                return model;
            }

            var requestsDoc = new List<EmployeeTrainingRequest>();

            // One row per employee per exam area, so 3 employees with 2 areas give 6 rows. If no
            // study flow was found, courseNamesByExamArea is empty and no rows are produced even
            // when there are requests.
            foreach (var request in requests)
            {
                foreach (var kvp in courseNamesByExamArea)
                {
                    requestsDoc.Add(
                        new EmployeeTrainingRequest
                        {
                            FullName = request.FullName,
                            CompanyName = request.CompanyName,
                            Snils = request.Snils,
                            AppointmentName = request.AppointmentName,
                            ExamArea = kvp.Key,
                            Courses = System.Environment.NewLine + String.Join(System.Environment.NewLine + System.Environment.NewLine, kvp.Value) + System.Environment.NewLine
                        });
                }
            }

            model.Values["EmployeeTrainingRequests"] = requestsDoc;
            return model;
        }
	}
}
