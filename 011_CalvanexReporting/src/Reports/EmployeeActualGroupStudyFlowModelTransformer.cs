/*
 * Loads the employees for a report filtered by groups and study flows. Transform copies the
 * incoming values and parses the selected group ids, then passes them through FilterDataService
 * together with the user's groups. It parses the study flow ids and stores the employees returned
 * by DisconnectedFlattenedEmployeeWithoutSchemeRepository under "Employee".
 */
using System;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using System.Collections.Generic;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Reporting.Orl;
using Calvanex.Reporting.Services;
using JALNOTIX.Core.Data.NHibernate;
using System.Linq;

namespace Calvanex.Reporting.Reports
{
    /// <summary>
    /// Трансформер данных о сотрудниках с учебными потоками
    /// </summary>
    public class EmployeeActualGroupStudyFlowModelTransformer : IModelTransformer
    {
        public OrlModel Transform(OrlModel model)
        {
            // Every incoming entry is carried over, and only "Employee" is added or replaced.
            var result = new OrlModel();
            foreach (var kv in model.Values)
                result.Values.Add(kv);

            // get the groups selected
            var groupIds = new List<int>();

            if (result.Values.ContainsKey("ActualGroups"))
            {
                // The first value other than "0" is split on commas, and ids that are not integers
                // are skipped. When every value is "0", the list stays empty.
                var groupIdsArray = (((string[])result.Values["ActualGroups"]).FirstOrDefault(v => v != "0") ?? string.Empty).Split(',');

                foreach (var id in groupIdsArray)
                {
                    int groupId;

                    if (int.TryParse(id, out groupId))
                        groupIds.Add(groupId);
                }
            }

            //Проверка групп к которым имеет доступ тьютор
            groupIds = FilterDataService.GetIntersectedIds(model.GroupIdsForUser, groupIds).ToList();

            // Get the study flows selected
            var studyFlows = new List<Guid>();

            if (result.Values.ContainsKey("StudyFlows"))
            {
                // Only the first entry is read. It holds ids separated by '#', and pieces that are
                // not GUIDs are skipped, so "a#b" with no valid GUIDs gives an empty list.
                var studyFlowsArray = ((string[])result.Values["StudyFlows"])[0].Split('#');

                foreach (var flow in studyFlowsArray)
                {
                    Guid studyFlowId;

                    if (Guid.TryParse(flow, out studyFlowId))
                        studyFlows.Add(studyFlowId);
                }
            }

            var flattenedEmployeeRepository = new DisconnectedFlattenedEmployeeWithoutSchemeRepository(new NativeDbConnectionBasedOnSessionManager());

            var flattenedEmployeeFilter = new FlattenedEmployeeFilter()
            {
                GroupIds = groupIds,
                StudyFlowIds = studyFlows
            };

            // Only the Employees part of the repository result goes into the model.
            result.Values["Employee"] = flattenedEmployeeRepository.GetAll(flattenedEmployeeFilter).Employees;

            return result;
        }
    }
}
