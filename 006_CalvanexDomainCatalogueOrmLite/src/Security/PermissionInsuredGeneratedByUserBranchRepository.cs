namespace Calvanex.Domain.Catalogue.OrmLite.Security
{
    using System;
    using System.Collections.Generic;
    using Calvanex.Domain.Catalogue.Entities;
    using Calvanex.Domain.Catalogue.Entities.Filters;
    using Calvanex.Domain.Catalogue.Entities.Pseudo;

    /// <summary>
    /// Репозиторий набора тестовых заданий, сгенерированного пользователем с контролем разрешений.
    /// </summary>
    public class PermissionInsuredGeneratedByUserBranchRepository :
        PermissionInsuredUserMaterialBranchRepositoryBase<GeneratedByUserMaterialBranch>,
        IGeneratedByUserBranchRepository
    {
        /// <summary>
        /// Репозиторий ветви
        /// </summary>
        private readonly IGeneratedByUserBranchRepository _branchRepository;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="branchRepository">Репозиторий ветви.</param>
        /// <param name="permissionChecker">Механизм проверки разрешений.</param>
        public PermissionInsuredGeneratedByUserBranchRepository(
            IGeneratedByUserBranchRepository branchRepository, IPermissionChecker permissionChecker)
            : base(branchRepository, permissionChecker)
        {
            if (branchRepository == null)
            {
                throw new ArgumentNullException("branchRepository");
            }

            // A separate reference is kept because the base class stores the repository only as
            // IShareableMaterialBranchRepository<T>. Include, the Update overloads,
            // GenerateTickets, DeleteTickets, GetTestEntries and GetAll need the wider interface.
            this._branchRepository = branchRepository;
        }

        /// <summary>
        /// Добавляет новые сведения как новый объект в текущей ветви.
        /// </summary>
        /// <param name="ticketOptions">Параметры генерации билетов.</param>
        /// <param name="courseOptions">Параметры курса.</param>
        /// <param name="name">Название курса.</param>
        /// <param name="categoryName">Название категории.</param>
        /// <returns>Идентификатор созданного объекта.</returns>
        public int Include(string name, string categoryName, ITicketOptions ticketOptions, ICourseOptions courseOptions)
        {
            // This is the way to add a branch through this wrapper, because the inherited Add
            // always throws NotSupportedException.
            return this._branchRepository.Include(name, categoryName, ticketOptions, courseOptions);
        }

        /// <summary>
        /// Обновляет параметры генерации билетов.
        /// </summary>
        /// <param name="id">Идентификатор ветви.</param>
        /// <param name="ticketOptions">Параметры генерации билетов.</param>
        public void Update(int id, ITicketOptions ticketOptions)
        {
            // This overload changes only the ticket options. The inherited Update(T) always throws
            // NotSupportedException.
            this._branchRepository.Update(id, ticketOptions);
        }

        /// <summary>
        /// Обновляет ветвь.
        /// </summary>
        /// <param name="id">Идентификатор ветви.</param>
        /// <param name="name">Имя курса.</param>
        /// <param name="categoryName">Название категории.</param>
        /// <param name="ticketOptions">Параметры генерации билетов.</param>
        /// <param name="courseOptions">Параметры курса.</param>
        /// <param name="generatedVersionsCount">Количество генерируемых версий</param>
        public void Update(int id, string name, string categoryName, ITicketOptions ticketOptions, ICourseOptions courseOptions, int generatedVersionsCount)
        {
            // This forwards unchanged. Of the wrapper's operations, only Share, in the base class,
            // is permission-checked.
            this._branchRepository.Update(id, name, categoryName, ticketOptions, courseOptions, generatedVersionsCount);
        }

        /// <summary>
        /// Обновляет название категории ветви.
        /// </summary>
        /// <param name="id">Идентификатор ветви.</param>
        /// <param name="categoryName">Название категории.</param>
        public void UpdateCategory(int id, string categoryName)
        {
            this._branchRepository.UpdateCategory(id, categoryName);
        }

        /// <summary>
        /// Генерирует билеты.
        /// </summary>
        /// <param name="branchId">Идентификатор ветви.</param>
        public void GenerateTickets(int branchId)
        {
            // This forwards unchanged, with no permission check of its own.
            this._branchRepository.GenerateTickets(branchId);
        }

        /// <summary>
        /// Удаляет билеты ветви.
        /// </summary>
        /// <param name="branchId">Идентификатор ветви.</param>
        public void DeleteTickets(int branchId)
        {
            // This forwards unchanged, with no permission check of its own.
            this._branchRepository.DeleteTickets(branchId);
        }

        /// <summary>
        /// Возвращает коллекцию пар { номер билета; идентификатор курса }.
        /// </summary>
        /// <param name="branchId">Идентификатор ветви.</param>
        /// <returns>Коллекция объектов.</returns>
        public IEnumerable<TestEntry> GetTestEntries(int branchId)
        {
            return this._branchRepository.GetTestEntries(branchId);
        }

        /// <summary>
        /// Возвращает список ветвей сгенерированных пользователем курсов в соответствии с фильтром.
        /// </summary>
        /// <param name="filter">Фильтр.</param>
        /// <returns>Набор ветвей сгенерированных пользователем курсов.</returns>
        public GeneratedByUserMaterialBranchCollection GetAll(GenerateByUserBranchFilter filter)
        {
            // This forwards unchanged. The filter is applied by the wrapped repository.
            return this._branchRepository.GetAll(filter);
        }
    }
}
