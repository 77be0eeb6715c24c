/*
 * Handles testing profiles limited to the signed-in user. GetProfiles finds the groups of the user
 * whose login matches the current request identity. It returns active profiles that either have no
 * access group or are assigned to one of those groups. Save, Delete, GetProfile and the select
 * list all go through that query, so an existing profile the user cannot see is neither updated
 * nor deleted here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Entities;
using JALNOTIX.Core.Data.Specifications;

namespace Calvanex.Domain.LearningCenter.DataServices
{
    /// <summary>
    /// Обработчик профилей тестирования
    /// </summary>
    public class ProfileService : IProfileService
    {
        private IRepository<Profile, int> _profileRepository;
        private IRepository<SystemGroup, int> _systemGroupRepository;
        private IRepository<SystemUser, int> _systemUserRepository;

        /// <summary>
        /// Passing nulls makes each repository fall back to Repository.Of for its entity.
        /// </summary>
        public ProfileService():this(null, null, null) {
        }

        public ProfileService(IRepository<Profile, int> profileRepository, IRepository<SystemGroup, int> systemGroupRepository, IRepository<SystemUser, int> systemUserRepository)
        {
            _profileRepository = profileRepository ?? Repository.Of<Profile>();
            _systemGroupRepository = systemGroupRepository ?? Repository.Of<SystemGroup>();
            _systemUserRepository = systemUserRepository ?? Repository.Of<SystemUser>();
        }

        /// <summary>
        /// Обрабатывает процесс сохранения профиля тестирования
        /// </summary>
        /// <param name="profile">Сохраняемый профиль</param>
        public void Save(Profile profile)
        {
            var profileId = profile.Id;

            // An id above zero marks an existing profile. If it is not in the visible set, for
            // example because its access group is not one of the user's, the method returns
            // without saving. Ids of zero or below are always saved.
            if ((profile.Id > 0) && (GetProfiles().FirstOrDefault(p => p.Id == profileId) == null)) return;

            _profileRepository.Save(profile);
        }

        /// <summary>
        /// Удаляет профиль по идентификатору
        /// </summary>
        /// <param name="id">Идентификатор профиля тестирования</param>
        public void Delete(int id)
        {
            var profile = GetProfiles().FirstOrDefault(p => p.Id == id);
            // An id that is missing or hidden from the current user does nothing.
            if (profile != null) _profileRepository.Delete(profile);    
        }

        /// <summary>
        /// Получает профиль по указанному идентификатору
        /// </summary>
        /// <param name="id">Идентификатор профиля</param>
        /// <returns>Профиль тестирования</returns>
        public Profile GetProfile(int? id)
        {
            // A null id returns null without querying.
            if (!id.HasValue) return null;
            var profileId = id.Value;

            return GetProfiles().FirstOrDefault(p => p.Id == profileId);
        }

        /// <summary>
        /// Возвращает список профилей обучения доступных выбранному пользователю
        /// </summary>
        /// <returns>Доступные профили обучения</returns>
        public IQueryable<Profile> GetProfiles()
        {
            // Needs a current HTTP request with a user, since HttpContext.Current is null outside
            // one.
            var login = HttpContext.Current.User.Identity.Name;
            // The list is built before the profile query, so the predicate below holds a fixed set
            // of ids. Example: a user in groups 2 and 7 gives [2, 7]; a profile with access group
            // 7 or with none is visible, and one with group 3 is not.
            List<int> groupIds = _systemUserRepository.Where(u => u.Login == login).SelectMany(u => u.Groups).Select(g => g.Id).Distinct().ToList();
            return _profileRepository.Where(new EntityIsActive<Profile>() & new ProxySpecification<Profile>(p => p.AccessGroup == null || groupIds.Contains(p.AccessGroup.Id)));
        }

        /// <summary>
        /// Получает профили тестирования для списка
        /// </summary>
        public IList<SelectListItem> GetProfilesList()
        {
            // ToList runs the query immediately, unlike the lazy group and company lists.
            return GetProfiles().OrderBy(p => p.Name).Select(p => new SelectListItem
                {
                    Text = p.Name,
                    Value = p.Id.ToString()
                }).ToList();
        }
    }
}
