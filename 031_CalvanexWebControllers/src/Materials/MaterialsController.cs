/*
 * Generic admin controller for one kind of material. It renders the list page, turns a material on
 * or off, bulk-deletes materials and serves filtered table rows as JSON. Every read goes through
 * the repository's GetAvailableWithState, which pairs each material with its file-exists and
 * active flags. Bulk deletion is refused when an active competition uses one of the selected
 * materials. Otherwise it deletes through the course deletion service and records a system event
 * that names the removed materials.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Calvanex.Configuration;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Domain.Catalogue.NonPersisted;
using Calvanex.Domain.Exam.NHibernate;
using Calvanex.Domain.Exam.NHibernate.Services;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.I18N;
using Calvanex.UI.ViewModels;
using Calvanex.Web.Controllers.Base;
using Calvanex.Web.Controllers.Security;
using JALNOTIX.Core;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Networking;

namespace Calvanex.Web.Controllers.Materials
{
    public abstract class MaterialsController<T> : PController where T : MaterialBase
    {
        private readonly IMaterialRepository<T> _materialRepository;
        private readonly MaterialHeaderEnum _material;
        private readonly ICourseDeletionService _courseDeletionService;
        private readonly ISystemEventRepository<SystemEvent> _systemEventRepository;
        private readonly string _controllerName;

        /// <summary>
        /// Only materialRepository is checked here; the course deletion service is checked later,
        /// inside MassDelete.
        /// </summary>
        protected MaterialsController(IMaterialRepository<T> materialRepository, string controllerName, MaterialHeaderEnum material, ICourseDeletionService courseDeletionService, ISystemEventRepository<SystemEvent> systemEventRepository)
        {
            if (materialRepository == null)
            {
                throw new ArgumentNullException("materialRepository");
            }
            _materialRepository = materialRepository;
            _controllerName = controllerName;
            _material = material;
            _courseDeletionService = courseDeletionService;
            _systemEventRepository = systemEventRepository;
        }

        [AuthorizeForAdmin(Roles = "6", Order = 2)]
        public ActionResult Index()
        {
            // Deletion is offered on the page only when the executing module's node is the default
            // node.
            return View(new MaterialsPageViewModel(_controllerName, _material)
            {
                ActivityList = GetActivityList(),
                DeletationAvalible = NodeData.IsDefaultNode(PContext.ExecutingModule.Context.NodeData)
            });
        }

        /// <summary>
        /// NonAction keeps this helper out of routing, and virtual lets derived controllers change
        /// how switching is done.
        /// </summary>
        [NonActionAttribute]
        protected virtual SwitchMaterialResult Switch(int id, bool state)
        {
            return _materialRepository.Switch(id, state);
        }

        [HttpPost]
        [AuthorizeForAdmin(Roles = "6", Order = 2)]
        public ActionResult SwitchOff(int id)
        {
            // The SwitchMaterialResult is not inspected, so the response reports OK whatever the
            // repository returned.
            Switch(id, false);
            return Json(new { OK = true });
        }

        [HttpPost]
        [AuthorizeForAdmin(Roles = "6", Order = 2)]
        public ActionResult SwitchOn(int id)
        {
            Switch(id, true);
            return Json(new { OK = true });
        }

        [HttpPost]
        [DefaultNodeAuthorize(Roles = "6", Order = 2)]
        public ActionResult MassDelete(ICollection<int> objects)
        {
            // ToList runs the query before the deletion, so the event can still name the removed
            // materials. Selected ids that are not among the available materials contribute no
            // entry.
            var deletedMaterialsTranslated = _materialRepository.GetAvailableWithState()
            .Where(x => objects.Contains(x.Material.Id))
            .Select(x => x.Material.Code + " " + x.Material.Name)
            .ToList();
            // Entries are joined with #***#; for example, A1 X and B2 Y give "A1 X#***#B2 Y". An
            // empty selection gives an empty string, because Aggregate would throw on no elements.
            string deletedMaterialsTranslatedJoined = (deletedMaterialsTranslated.Any()) ? deletedMaterialsTranslated.Aggregate((first, second) => first + "#***#" + second) : string.Empty;
            if (_courseDeletionService == null) throw new ArgumentNullException("_courseDeletionService");

            // When an active competition uses a selected material, nothing is deleted and a
            // failure status with the localized message is returned.
            if (CheckIfCompetitionIsStarted(objects))
            {
                return Json(new { status = "failure", message = Calvanex.I18N.Calvanex.Courses.TestOrCourseRemoveErrorIfCompetitionIsStarted ?? "" });
            }

            _courseDeletionService.DeleteConcreteMaterials(objects.ToArray());
            // The event stores the joined names, the acting login, the current node, the caller's
            // IP and the server's local time.
            SystemEvent systemEvent = new SystemEvent()
            {
                Type = SystemEventType.MassDeleteCourses,
                Name = deletedMaterialsTranslatedJoined,
                Login = User.Identity.Name,
                NodeId = PContext.ExecutingModule.Context.NodeData.Id,
                IpAddress = NetworkService.GetIP(),
                TimeStamp = DateTime.Now
            };
            _systemEventRepository.Add(systemEvent);
            return Json(new {OK = true});
        }

        [HttpPost]
        [AuthorizeForAdmin(Roles = "6", Order = 2)]
        public ActionResult GetMaterials(MaterialTableViewModel model)
        {
            // UniqueId joins MaterialId and Version with a dot, so version 3 of a material gives
            // "<MaterialId>.3".
            var list = _materialRepository.GetAvailableWithState().Select(s => new
                {
                    s.Material.Id,
                    Name = Convert.ToString(s.Material),
                    Path = s.Material.FileName,
                    Exists = s.FileExists,
                    UniqueId = string.Join(".", s.Material.MaterialId, s.Material.Version),
                    Timestamp = s.Material.DateIssued,
                    s.IsActive
                });

            if (!string.IsNullOrEmpty(model.MaterialName))
            {
                // The name match is case-insensitive because both sides are lowercased before the
                // substring test.
                list = list.Where(m => m.Name.ToLower().Contains(model.MaterialName.ToLower()));
            }

            // All, like any value other than Active or NotActive, leaves the list unfiltered.
            switch (model.Activity)
            {
                case ActivityListEnum.Active:
                    list = list.Where(m => m.IsActive);
                    break;
                case ActivityListEnum.NotActive:
                    list = list.Where(m => !m.IsActive);
                    break;
            }

            // Only the date part of the issue timestamp is compared, so a material issued at any
            // hour of the end day still matches an end bound given as a midnight date. Either
            // bound may be left out.
            if (model.DateBegin != null && model.DateEnd != null)
            {
                list = list.Where(m => m.Timestamp.Date <= model.DateEnd && m.Timestamp.Date >= model.DateBegin);
            }
            else if (model.DateBegin != null && model.DateEnd == null)
            {
                list = list.Where(m => m.Timestamp.Date >= model.DateBegin);
            }
            else if (model.DateBegin == null && model.DateEnd != null)
            {
                list = list.Where(m => m.Timestamp.Date <= model.DateEnd);
            }

            // The timestamp is sent as a short date string, so its format follows the server's
            // current culture.
            return Json(list.GetTableData(model,
                                          r => new
                                              {
                                                  r.Id,
                                                  r.Name,
                                                  r.Path, r.Exists,
                                                  r.UniqueId,
                                                  Timestamp = r.Timestamp.ToShortDateString(),
                                                  r.IsActive
                                              }));
        }

        /// <summary>
        /// Runs in its own unit of work. It returns true only when the competition configuration is
        /// active and its MaterialGuid equals the MaterialId of one of the given materials that the
        /// repository lists as available.
        /// </summary>
        protected bool CheckIfCompetitionIsStarted(ICollection<int> materials)
        {
            using (UnitOfWork.Create())
            {
                var config = Config.Get<CompetitionConfiguration>();

                var guids = _materialRepository
                            .GetAvailableWithState().Where(m => materials.Contains(m.Material.Id))
                            .Select(m => m.Material.MaterialId);
                if (config.Active && guids.Any(m => m.Equals(config.MaterialGuid)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each option's value is the enum name, matching the Activity values that GetMaterials
        /// filters on.
        /// </summary>
        private IEnumerable<SelectListItem> GetActivityList()
        {
            return new List<SelectListItem>
            {
                new SelectListItem {Text = Calvanex.I18N.Calvanex.Materials.All, Value = ActivityListEnum.All.ToString()},
                new SelectListItem {Text = Calvanex.I18N.Calvanex.Materials.Active, Value = ActivityListEnum.Active.ToString()},
                new SelectListItem {Text = Calvanex.I18N.Calvanex.Materials.NotActive, Value = ActivityListEnum.NotActive.ToString()}
            };
        }
    }
}
