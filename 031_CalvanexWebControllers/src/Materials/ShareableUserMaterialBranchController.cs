/*
 * Controller for sharing or unsharing a user material branch through the injected repository.
 * Share loads the branch by id, passes it to the repository together with the requested state, and
 * returns a SecurityException as a JSON error instead of failing the request. A separate check
 * reports whether the branch belongs to the material of an active competition.
 */
using System;
using System.Security;
using System.Web.Mvc;
using Calvanex.Configuration;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Web.Controllers.Base;
using JALNOTIX.Core;

namespace Calvanex.Web.Controllers.Materials
{
    public class ShareableUserMaterialBranchController<T> : LookupsController where T : UserMaterialBranch
    {
        private IShareableMaterialBranchRepository<T> _branchRepository;

        public ShareableUserMaterialBranchController(IShareableMaterialBranchRepository<T> branchRepository)
        {
            if (branchRepository == null)
            {
                throw new ArgumentNullException("branchRepository");
            }
            _branchRepository = branchRepository;
        }

        public virtual ActionResult Share(int branchId, bool state)
        {
            // Only SecurityException thrown by Share is caught; any error from GetById propagates.
            var branch = _branchRepository.GetById(branchId);
            try
            {
                _branchRepository.Share(branch, state);
            }
            catch (SecurityException exception)
            {
                return Json(new { success = false, error = exception.Message });
            }
            // On success the response is only the requested state as a JSON boolean, while a
            // failure returns an object with success and error fields.
            return Json(state);
        }

        /// <summary>
        /// Loads the branch inside its own unit of work. It returns true only when the competition
        /// configuration is active and its MaterialGuid equals the branch's UniqueId.
        /// </summary>
        protected bool CheckIfCompetitionIsStarted(int branchId)
        {
            using (UnitOfWork.Create())
            {
                var config = Config.Get<CompetitionConfiguration>();
                var branch = _branchRepository.GetById(branchId);
                if (config.Active)
                {
                    if (config.MaterialGuid.Equals(branch.UniqueId))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
