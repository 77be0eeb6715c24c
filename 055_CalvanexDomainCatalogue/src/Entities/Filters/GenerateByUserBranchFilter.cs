using System;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue.Entities.Filters
{
    /// <summary>
    /// For paging, Skip 40 with Take 20 returns rows 41 to 60, which is the third page of 20. A
    /// false SortAsc means descending order.
    /// </summary>
    public class GenerateByUserBranchFilter
    {
        /// <summary>Кол-во строк, которые нужно пропустить при выборке</summary>
        public Int32 Skip { get; set; }

        /// <summary>Кол-во строк, которые нужно выбрать</summary>
        public Int32 Take { get; set; }

        /// <summary>Текущий статус теста</summary>
        public TestStatus Status { get; set; }

        /// <summary>Имя</summary>
        public String Name { get; set; }

        /// <summary>Типы курсов</summary>
        public MaterialCourseType[] Types { get; set; }

        /// <summary>Наименование колонки сортировки</summary>
        public String SortColumn { get; set; }

        /// <summary>Направление сортировки</summary>
        public bool SortAsc { get; set; }
    }
}
