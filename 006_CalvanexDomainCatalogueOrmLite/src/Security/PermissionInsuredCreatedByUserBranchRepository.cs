namespace Calvanex.Domain.Catalogue.OrmLite.Security
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Calvanex.Domain.Catalogue.Catalogue;
    using Calvanex.Domain.Catalogue.Entities;

    /// <summary>
    /// Репозитории с контролем разрешений для <see cref="CreatedByUserMaterialBranch"/>
    /// </summary>
    public class PermissionInsuredCreatedByUserBranchRepository : PermissionInsuredUserMaterialBranchRepositoryBase<CreatedByUserMaterialBranchWithCategory>,
        ICreatedByUserBranchWithCategoryRepository
    {
        /// <summary>
        /// репозиторий набора тестовых заданий, сгенерированных пользователем
        /// </summary>
        private ICreatedByUserBranchWithCategoryRepository _branchRepository;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="branchRepository">репозиторий набора тестовых заданий, сгенерированных пользователем</param>
        /// <param name="permissionChecker">провайдер разрешений</param>
        public PermissionInsuredCreatedByUserBranchRepository(
            ICreatedByUserBranchWithCategoryRepository branchRepository, IPermissionChecker permissionChecker)
            : base(branchRepository, permissionChecker)
        {
            if (branchRepository == null)
            {
                throw new ArgumentNullException("branchRepository");
            }

            // A separate reference is kept because the base class stores the repository only as
            // IShareableMaterialBranchRepository<T>. The methods below need the wider interface.
            this._branchRepository = branchRepository;
        }

        /// <summary>
        /// Загружает курс из потока, использую формат курса
        /// </summary>
        /// <param name="source">поток</param>
        /// <param name="categoryName">имя категории, которая будет отображена в каталоге курсов</param>
        /// <param name="format">формат</param>
        /// <returns>курс</returns>
        public CreateCourseDto Include(Stream source, string categoryName, CoursePackageFormat format)
        {
            // This forwards unchanged. In this wrapper only Share, in the base class, is checked
            // against a permission.
            return this._branchRepository.Include(source, categoryName, format);
        }

        /// <summary>
        /// Генерирует билеты
        /// </summary>
        /// <param name="branchId">Идентификатор ветви.</param>
        /// <param name="options">Параметры генерации билетов.</param>
        /// <param name="distribution">Распределение заданий по темам.</param>
        /// <param name="distributionType">Тип распределения заданий по темам.</param>
        public void GenerateTickets(int branchId, ITicketOptions options, IDictionary<Guid, double> distribution, TopicDistributionType distributionType)
        {
            // This forwards unchanged, with no permission check of its own.
            this._branchRepository.GenerateTickets(branchId, options, distribution, distributionType);
        }

        /// <summary>
        /// Открывает поток с исходниками курса.
        /// </summary>
        /// <param name="branchId">Идентификатор ветви.</param>
        /// <param name="format">Формат общего контейнера.</param>
        /// <returns>Поток с исходниками курса.</returns>
        public Stream OpenSourcesStream(int branchId, out CoursePackageFormat format)
        {
            // The format comes from the wrapped repository through the out parameter. The caller
            // owns the returned stream.
            return this._branchRepository.OpenSourcesStream(branchId, out format);
        }
        /// <summary>
        /// Загружает курс из потока
        /// </summary>
        /// <param name="source">поток</param>
        /// <param name="materialId">идентификатор материала</param>
        /// <param name="format">формат обновляемого курса</param>
        /// <param name="category">категория</param>
        public void UpdateCourse(Stream source, Guid materialId, CoursePackageFormat format, string category)
        {
            // This forwards unchanged, with no permission check of its own.
            this._branchRepository.UpdateCourse(source, materialId, format, category);
        }
    }
}
