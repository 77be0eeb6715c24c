namespace Calvanex.Domain.Catalogue.OrmLite.Security
{
    using System;
    using System.Collections.Generic;
    using Calvanex.Domain.Catalogue.Entities;
    using Calvanex.Domain.Catalogue.Normatives;

    /// <summary>
    /// Репозиторий с контролем разрешений для <see cref="GeneratedFromNormativesUserMaterialBranch"/>
    /// </summary>
    public class PermissionInsuredGeneratedFromNormativesBranchRepository :
        PermissionInsuredUserMaterialBranchRepositoryBase<GeneratedFromNormativesUserMaterialBranch>,
        IGeneratedFromNormativesBranchRepository, INormativeExcerptTopicDistributionProvider
    {
        /// <summary>
        /// Репозиторий ветви
        /// </summary>
        private IGeneratedFromNormativesBranchRepository _branchRepository;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="branchRepository">репозиторий доступа к данным об ветви для <see cref="GeneratedFromNormativesUserMaterialBranch"/></param>
        /// <param name="permissionChecker">проверка разреений</param>
        public PermissionInsuredGeneratedFromNormativesBranchRepository(IGeneratedFromNormativesBranchRepository branchRepository, IPermissionChecker permissionChecker)
            : base(branchRepository, permissionChecker)
        {
            if (branchRepository == null)
            {
                throw new ArgumentNullException("branchRepository");
            }

            // A separate reference is kept because the base class stores the repository only as
            // IShareableMaterialBranchRepository<T>. Include, Update, Exists and the ticket
            // methods need the wider interface.
            this._branchRepository = branchRepository;
        }

        /// <summary>
        /// Добавляет данные новой ветви в репозитории
        /// </summary>
        /// <param name="code">код ветви (генерируемый шифр, может менятся пользователем)</param>
        /// <param name="name">имя ветви (генерируемый шифр, может менятся пользователем)</param>
        /// <param name="profession">профессия</param>
        /// <param name="excerpt">выдержка</param>
        /// <param name="options">параметры генерации тестовых заданий</param>
        /// <param name="topicDistribution">распределение тестовых заданий по темам</param>
        /// <returns>новая ветвь</returns>
        public GeneratedFromNormativesUserMaterialBranch Include(string code, string name, Profession profession, NormativeExcerpt excerpt, ITicketOptions options, IDictionary<int, double> topicDistribution)
        {
            // This is the way to add a branch through this wrapper, because the inherited Add
            // always throws NotSupportedException. The new branch is returned, not its id.
            return this._branchRepository.Include(code, name, profession, excerpt, options, topicDistribution);
        }

        /// <summary>
        /// Обновляет данные ветви в репозитории
        /// </summary>
        /// <param name="id">идентификатор ветви</param>
        /// <param name="code">код ветви (генерируемый шифр, может менятся пользователем)</param>
        /// <param name="name">имя ветви (генерируемый шифр, может менятся пользователем)</param>
        /// <param name="profession">профессия</param>
        /// <param name="excerpt">выдержка</param>
        /// <param name="options">параметры генерации тестовых заданий</param>
        /// <param name="topicDistribution">распределение тестовых заданий по темам</param>
        /// <returns>ветвь</returns>
        public GeneratedFromNormativesUserMaterialBranch Update(int id, string code, string name, Profession profession, NormativeExcerpt excerpt, ITicketOptions options, IDictionary<int, double> topicDistribution)
        {
            // This forwards unchanged and returns the updated branch. The inherited Update(T)
            // always throws NotSupportedException.
            return _branchRepository.Update(id, code, name, profession, excerpt, options, topicDistribution);
        }

        /// <summary>
        /// Генерирует тестовые задания для ветви
        /// </summary>
        /// <param name="branchId">идентификатор ветви</param>
        public void GenerateTickets(int branchId)
        {
            // This forwards unchanged, with no permission check of its own.
            this._branchRepository.GenerateTickets(branchId);
        }

        /// <summary>
        /// Удаляет тестовые задания для ветви
        /// </summary>
        /// <param name="branchId">идентификатор ветви</param>
        public void DeleteTickets(int branchId)
        {
            this._branchRepository.DeleteTickets(branchId);
        }

        /// <summary>
        /// Проверяет есть ли в репозитории ветвь с таким именем
        /// </summary>
        /// <param name="name">имя ветви</param>
        /// <returns>True - ветвь с таким названием уже существует, False - такой ветви еще нет</returns>
        public bool Exists(string name)
        {
            // Name uniqueness is decided entirely by the wrapped repository.
            return this._branchRepository.Exists(name);
        }

        /// <summary>
        /// Распределение тестовых зданий по темам, которое необходимо использоватьв ветви
        /// </summary>
        /// <param name="branchId">идентификатор ветви</param>
        /// <returns>Распределение тестовых заданий по темам {NormativeExcerptTopic; NamedTopicTestProportionDistributionOption}</returns>
        public IDictionary<NormativeExcerptTopic, double> GetTopicsDistribution(int branchId)
        {
            // The field's declared type does not include GetTopicsDistribution. The cast requires
            // the wrapped repository to also implement INormativeExcerptTopicDistributionProvider,
            // or it throws InvalidCastException here.
            return ((INormativeExcerptTopicDistributionProvider)this._branchRepository).GetTopicsDistribution(branchId);
        }
    }
}
