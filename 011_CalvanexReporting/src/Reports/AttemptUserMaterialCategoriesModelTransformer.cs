/*
 * Prepares the model for a report on exam attempts with user material categories. Transform copies
 * the incoming values, unwraps the sort column and parses the date range and the material ids. It
 * then queries DisconnectedExamAttemptSchemaWithUserMaterialCategoryRepository with those filters
 * and stores the rows under "ExtendedExam".
 */
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using Calvanex.Reporting.Orl;
using JALNOTIX.Core.Data.NHibernate;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Calvanex.Reporting.Reports
{
    /// <summary>
    /// Трансформер данных о сотрудниках категорий
    /// </summary>
    public class AttemptUserMaterialCategoriesModelTransformer : IModelTransformer
    {
        /// <summary>
        /// Метод преобразования модели.
        /// Преобразование начало и конца интересующего диапазона даты и времени.
        /// Преобразование списка материалов.
        /// Получение данных о попытках сдачи экзаменов отфильтрованных по материалам, началу интересующего диапазона, концу интересующего диапазона.
        /// </summary>
        /// <param name="orlModel">Модель получаемая с контроллера</param>
        /// <returns>Преобразованная модель</returns>
        public OrlModel Transform(OrlModel orlModel)
        {
            // Every incoming entry is carried over. Parsed values overwrite their string arrays
            // under the same keys.
            var result = new OrlModel();

            foreach (var kv in orlModel.Values)
                result.Values.Add(kv);

            // If a date is missing or cannot be parsed, these stay at DateTime.MinValue and are
            // passed to the repository as such.
            var startDate = new DateTime();
            var endDate = new DateTime();

            if (result.Values.ContainsKey("OrderBy"))
            {
                var filterArray = (string[])result.Values["OrderBy"];
                // Only the first element of the array is kept, stored as a plain string.
                result.Values["OrderBy"] = filterArray[0];
            }

            if (result.Values.ContainsKey("StartDate"))
            {
                var filterArray = (string[])result.Values["StartDate"];

                // Current culture is tried first, and invariant culture only if that fails.
                if (DateTime.TryParse(filterArray[0], CultureInfo.CurrentCulture.DateTimeFormat, DateTimeStyles.None, out startDate) ||
                    DateTime.TryParse(filterArray[0], CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.None, out startDate))
                {
                    result.Values["StartDate"] = startDate;
                }
            }

            if (result.Values.ContainsKey("EndDate"))
            {
                var filterArray = (string[])result.Values["EndDate"];

                if (DateTime.TryParse(filterArray[0], CultureInfo.CurrentCulture.DateTimeFormat, DateTimeStyles.None, out endDate) ||
                    DateTime.TryParse(filterArray[0], CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.None, out endDate))
                {
                    // The stored end moves to the last tick of the chosen day, so a date parsed at
                    // midnight becomes 23:59:59.9999999 of that day.
                    result.Values["EndDate"] = endDate.AddDays(1).AddTicks(-1);
                }
            }

            var materialIds = new List<int>();

            if (result.Values.ContainsKey("Materials"))
            {
                // Each array entry is one id, not a comma list. Entries that are not integers are
                // skipped, so ["4", "", "9"] gives 4 and 9.
                foreach (var material in (string[])result.Values["Materials"])
                {
                    int materialId;
                    if (int.TryParse(material, out materialId))
                        materialIds.Add(materialId);
                }
            }

            var value = new DisconnectedExamAttemptSchemaWithUserMaterialCategoryRepository(new NativeDbConnectionBasedOnSessionManager()).GetAll(
                new ExamAttemptSchemaWithUserMaterialCategoryRepositoryParams()
                {
                    CourseIds = materialIds,
                    StartDate = startDate,
                    EndDate = endDate
                }
            );

            result.Values["ExtendedExam"] = value;

            return result;
        }
    }
}
