/*
 * Builds selection lists of user groups: one over every group in the repository, and one limited
 * to the groups of the current signed-in user. Repositories come from the constructor, or from
 * Repository.Of when null is passed, which the parameterless constructor does.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.DataServices
{
    public class SystemGroupService
    {
        private IRepository<SystemGroup, int> _groupsRepo;
        private IRepository<SystemUser, int> _usersRepo;

        public SystemGroupService():this(null, null) {
        }

        public SystemGroupService(IRepository<SystemGroup, int> groupsRepo, IRepository<SystemUser, int> usersRepo)
        {
            _groupsRepo = groupsRepo ?? Repository.Of<SystemGroup>();
            _usersRepo = usersRepo ?? Repository.Of<SystemUser>();
        }

        /// <summary>
        /// Получает все активные группы пользователей
        /// </summary>
        /// <returns>Активные группы пользователей</returns>
        public IEnumerable<SelectListItem> GetSystemGroupsList()
        {
            // No active filter is applied here; every group is ordered by name.
            return _groupsRepo.OrderBy(g => g.Name).Select(g =>
                new SelectListItem
                {
                    Text = g.Name,
                    Value = g.Id.ToString()
                });
        }

        /// <summary>
        /// Осуществляет выборку групп системных пользователей. Выборка обусловлена правами доступа выбранного пользователя.
        /// </summary>
        public IEnumerable<SystemGroup> GetRestrictedSystemGroups()
        {
            // Needs a current HTTP request with a user.
            var login = HttpContext.Current.User.Identity.Name;
            // Distinct drops a group reached through more than one matching user. AsEnumerable
            // makes any later operators run in memory.
            return _usersRepo.Where(u => u.Login == login).SelectMany(u => u.Groups).Distinct().AsEnumerable(); 
        }

        /// <summary>
        /// Получает список групп системных пользователей. Выборка обусловлена правами доступа выбранного пользователя.
        /// </summary>
        public IList<SelectListItem> GetRestrictedSystemGroupsList()
        {
            // Sorting and projection run in memory over the fetched groups, and ToList builds the
            // list at once.
            return GetRestrictedSystemGroups().OrderBy(g => g.Name).Select(g =>
                new SelectListItem
                {
                    Text = g.Name,
                    Value = g.Id.ToString()
                }).ToList();
        }
    }
}
