namespace Calvanex.Domain.Catalogue.OrmLite.Security
{
    using System;
    using System.Collections.Generic;
    using System.Security;
    using Calvanex.Domain.Catalogue.Entities;

    /// <summary>
    /// Репозитории с контролем разрешений для <see cref="UserMaterialBranch"/>
    /// </summary>
    /// <typeparam name="T">тип ветви определяемый классом-наследником <see cref="UserMaterialBranch"/></typeparam>
    public class PermissionInsuredUserMaterialBranchRepositoryBase<T> : IShareableMaterialBranchRepository<T>
        where T : UserMaterialBranch
    {
        /// <summary>
        /// Провайдер разрешений
        /// </summary>
        private IPermissionChecker _permissionChecker;

        /// <summary>
        /// Репозиторий ветви
        /// </summary>
        private IShareableMaterialBranchRepository<T> _branchRepository;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="branchRepository">Репозиторий ветви.</param>
        /// <param name="permissionChecker">Механизм проверки разрешений.</param>
        public PermissionInsuredUserMaterialBranchRepositoryBase(IShareableMaterialBranchRepository<T> branchRepository, IPermissionChecker permissionChecker)
        {
            if (branchRepository == null)
            {
                throw new ArgumentNullException("branchRepository");
            }

            if (permissionChecker == null)
            {
                throw new ArgumentNullException("permissionChecker");
            }

            this._branchRepository = branchRepository;
            // Of the operations in this type, only Share is checked against a permission. Reads
            // and deletes are forwarded unchanged.
            this._permissionChecker = permissionChecker;
        }

        /// <summary>
        /// Делится/перестает делиться созданным материалом.
        /// </summary>
        /// <param name="branch">Ветвь для обновления данных.</param>
        /// <param name="shareState">Состояние "поделиться" или "не делиться"</param>
        public void Share(T branch, bool shareState)
        {
            // The check runs before delegating, so when permission is denied the share state is
            // not changed. The permission code is passed as it stands.
            if (!_permissionChecker.IsPermitted("1K"))
            {
                throw new SecurityException(I18N.Messages.UserNotPermitedToShareUnshareCourses);
            }

            this._branchRepository.Share(branch, shareState);
        }

        /// <summary>
        /// Удаляет ветвь.
        /// </summary>
        /// <param name="id">ИД.</param>
        public void DeleteById(int id)
        {
            // This forwards unchanged, without the permission check that Share applies.
            this._branchRepository.DeleteById(id);
        }

        /// <summary>
        /// Возвращает ветвь по ИД.
        /// </summary>
        /// <param name="id">ИД.</param>
        /// <returns>Ветвь.</returns>
        public T GetById(int id)
        {
            return this._branchRepository.GetById(id);
        }

        /// <summary>
        /// Возвращает список ветвей.
        /// </summary>
        /// <returns>Коллекция ветвей.</returns>
        public IEnumerable<T> GetAll()
        {
            return this._branchRepository.GetAll();
        }

        /// <summary>
        /// Обновляет информацию об элементе в коллекции ветвей.
        /// </summary>
        /// <param name="entity">Элемент, из которого получены новые свойства.</param>
        public void Update(T entity)
        {
            // This always throws. Changes go through the Update overloads declared by the derived
            // repositories.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Добавляет новые сведения как новый объект в персистентное хранилище.
        /// </summary>
        /// <param name="entity">Объект для инициализации свойств.</param>
        /// <returns>Идентификатор объекта.</returns>
        public int Add(T entity)
        {
            // This always throws. Branches are created through the derived repositories' Include
            // methods.
            throw new NotSupportedException();
        }
    }
}
