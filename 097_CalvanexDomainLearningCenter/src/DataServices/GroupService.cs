/*
 * Supplies study groups to views: either all active groups sorted by name, or, for sign-in, the
 * subset chosen by configuration. Both paths start from GetQueryableActiveGroups, and subclasses
 * can replace it or GetGroupsForAuth because both are protected virtual. The two list methods turn
 * groups into select items, with the name as the text and the id as the value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Calvanex.Configuration;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.I18N;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Entities;
using System;

namespace Calvanex.Domain.LearningCenter.DataServices
{
    public class GroupService : IGroupService
    {
        /// <summary>
        /// Получает доступные и активные в данный момент группы
        /// </summary>
        protected virtual IQueryable<Group> GetQueryableActiveGroups()
        {
            var repo = Repository.Of<Group>();
            return repo.Where(new EntityIsActive<Group>());
        }

        /// <summary>
        /// Получает доступные группы в зависимости от конфигурационных параметров
        /// </summary>
        protected virtual IEnumerable<Group> GetGroupsForAuth()
        {
            var config = Config.Get<CalvanexConfiguration>();

            // The configuration flag chooses between selecting by the current exam period and
            // selecting by a fixed list of group ids.
            if (config.DetermineGroupsByExamPeriod)
            {
                // Only the date part takes part in the check, and both bounds are inclusive, so a
                // group whose exam period begins and ends today is returned.
                var today = DateTime.Today;
                return GetQueryableActiveGroups().Where(g => g.ExamBeginDate <= today && g.ExamEndDate >= today);
            }
            else
            {
                // Copied into a local list so the query compares against a fixed set of ids; an
                // empty list yields no groups.
                var groups = config.ExamGroups.ToList();
                return GetQueryableActiveGroups().Where(g => groups.Contains(g.Id));
            }
        }
        
        /// <summary>
        /// Получает все активные группы
        /// </summary>
        /// <returns>Активные группы</returns>
        public IEnumerable<Group> GetActiveGroups()
        {
            return GetQueryableActiveGroups().OrderBy(a => a.Name);
        }

        /// <summary>
        /// Получает все активные группы для списка
        /// </summary>
        /// <returns>Активные группы для списка</returns>
        public IEnumerable<SelectListItem> GetActiveGroupsList()
        {
            // GetActiveGroups is typed IEnumerable, so this is the in-memory Select, running over
            // groups that were already fetched and sorted by name.
            return GetActiveGroups().Select(a =>
                new SelectListItem
                {
                    Text = a.Name,
                    Value = a.Id.ToString()
                });
        }
        
        public IEnumerable<SelectListItem> GetGroupsListForAuth()
        {
            // Unlike GetActiveGroupsList, no sort is applied here, so items keep whatever order
            // the query returns.
            return GetGroupsForAuth().Select(a =>
                new SelectListItem
                {
                    Text = a.Name,
                    Value = a.Id.ToString()
                });
        }
    }
}
