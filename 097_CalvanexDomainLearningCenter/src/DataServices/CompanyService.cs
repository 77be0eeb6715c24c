/*
 * Lists active organizations for selection lists. GetActiveCompanies filters the Company
 * repository by the EntityIsActive specification and returns an unexecuted query.
 * GetActiveCompaniesList adds name ordering and a name/id projection to that query.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Entities;

namespace Calvanex.Domain.LearningCenter.DataServices
{
    /// <summary>
    /// Обработчик организаций
    /// </summary>
    public class CompanyService : ICompanyService
    {
        /// <summary>
        /// Получает активные организации
        /// </summary>
        /// <returns>Активные организации</returns>
        public IQueryable<Company> GetActiveCompanies()
        {
            var repo = Repository.Of<Company>();
            // Returned as IQueryable so callers can add filtering, ordering or paging to the same
            // query before it runs.
            return (repo.Where(new EntityIsActive<Company>()));
        }

        /// <summary>
        /// Получает активные организации для списка
        /// </summary>
        /// <returns>Активные организации для списка</returns>
        public IEnumerable<SelectListItem> GetActiveCompaniesList()
        {
            {
                // Nothing is fetched here; the ordering and projection run when the caller
                // enumerates the result, and each enumeration runs the query again.
                return GetActiveCompanies().OrderBy(a => a.Name).Select(a =>
                    new SelectListItem
                    {
                        Text = a.Name,
                        Value = a.Id.ToString()
                    });

            }
        }
    }
}
