/*
 * Fills filter dropdowns on view models before rendering: one filler loads active professions,
 * another loads the subdivisions the current user may see, and the decorator runs both in turn.
 * Each filler opens its own read unit of work from the given factory and queries repositories
 * inside it.
 */
using System.Linq;
using System.Security.Principal;
using System.Web.Mvc;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.UI.Mvc;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Briefing.Domain.Utils
{
    public abstract class ModelFiller<TModel> where TModel : IFilterableModel
    {
        public abstract void Fill(TModel model, IPrincipal user, IUnitOfWorkFactory uow);
    }

    /// <summary>
    /// Runs the profession filler and then the subdivision filler, forcing first-item preselection
    /// on the subdivision side.
    /// </summary>
    public class ProfessionAndSubdivisionContainingModelFillerDecorator : ModelFiller<IFilterableByProfessionAndSubdivisionModel>
    {
        private readonly ProfessionContainingModelFiller _professionFiller;
        private readonly SubdivisionContainingModelFiller _subdivisionFiller;

        public ProfessionAndSubdivisionContainingModelFillerDecorator() : this(new ProfessionContainingModelFiller(), new SubdivisionContainingModelFiller())
        {}

        public ProfessionAndSubdivisionContainingModelFillerDecorator(ProfessionContainingModelFiller professionFiller, SubdivisionContainingModelFiller subdivisionFiller)
        {
            if (professionFiller == null) {
                throw new System.ArgumentNullException("professionFiller");
            }

            if (subdivisionFiller == null) {
                throw new System.ArgumentNullException("subdivisionFiller");
            }

            _professionFiller = professionFiller;
            _subdivisionFiller = subdivisionFiller;
        }

        public override void Fill(IFilterableByProfessionAndSubdivisionModel model, IPrincipal user, IUnitOfWorkFactory uow)
        {
            _professionFiller.Fill(model, user, uow);

            // The flag is set on the held filler instance and stays true on it after this call.
            _subdivisionFiller.SelectFirstItem = true;
            _subdivisionFiller.Fill(model, user, uow);
        }
    }

    public class ProfessionContainingModelFiller : ModelFiller<IFilterableByProfessionModel>
    {
        public override void Fill(IFilterableByProfessionModel model, IPrincipal user, IUnitOfWorkFactory uow)
        {
            using (uow.CreateRead()) {
                // Only active professions, sorted by name, with the id as the option value.
                model.AllProfessions = Repository.Of<Profession>().Where(p => p.IsActive).OrderBy(p => p.Name).Select(p => new SelectListItem { Text = p.Name, Value = p.Id.ToString() }).ToList();    
            }
        }
    }

    public class SubdivisionContainingModelFiller : ModelFiller<IFilterableBySubdivisionModel>
    {
        public bool SelectFirstItem { get; set; }

        public override void Fill(IFilterableBySubdivisionModel model, IPrincipal user, IUnitOfWorkFactory uow)
        {
            var subdivisionsRepo = Repository.Of<Subdivision>();
            var usersRepo = Repository.Of<SystemUser>();
            var isAdmin = user.IsAdministrator();
            using (uow.CreateRead()) {
                // Users are matched by login against the identity name; an unknown user raises
                // NullReferenceException rather than producing an empty list.
                var currentUser = usersRepo.FirstOrDefault(u => u.Login == user.Identity.Name);
                if (currentUser == null) {
                    throw new System.NullReferenceException();
                }

                // Administrators get every subdivision, and other users only those linked to their
                // user record, both sorted by name.
                var availableSubdivisions = isAdmin
                    ? subdivisionsRepo.GetAll().OrderBy(e => e.Name).ToList()
                    : currentUser.Subdivisions.OrderBy(e => e.Name).ToList();

                if (SelectFirstItem) {
                    // Preselects the first subdivision; with an empty list, SubdivisionId becomes
                    // null.
                    model.SubdivisionId = availableSubdivisions.FirstOrDefault()?.Id;
                }

                model.AllSubdivisions = new SelectList(availableSubdivisions, "Id", "Name");
                // IsGlobal marks the administrator case, in which the full subdivision list was
                // offered.
                model.IsGlobal = isAdmin;
            }
        }
    }
}
