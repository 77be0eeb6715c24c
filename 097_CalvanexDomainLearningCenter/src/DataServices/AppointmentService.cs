using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Entities;

namespace Calvanex.Domain.LearningCenter.DataServices
{
    /// <summary>
    /// Обработчик назначении
    /// </summary>
    public class AppointmentService : IAppointmentService
    {
        /// <summary>
        /// Получает активные назначения
        /// </summary>
        /// <returns>Активные назначения</returns>
        public IQueryable<Appointment> GetActiveAppointments()
        {
            var repo = Repository.Of<Appointment>();
            return (repo.Where(new EntityIsActive<Appointment>()));
        }

        /// <summary>
        /// Получает активные назначения для списка
        /// </summary>
        /// <returns>Активные назначения для списка</returns>
        public IEnumerable<SelectListItem> GetActiveAppointmentsList()
        {
            return GetActiveAppointments().OrderBy(a => a.Name).Select(a =>
                new SelectListItem
                {
                    Text = a.Name,
                    Value = a.Id.ToString()
                });
        }
    }
}
