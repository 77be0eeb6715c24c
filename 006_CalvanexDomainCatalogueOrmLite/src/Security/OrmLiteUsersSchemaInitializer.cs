namespace Calvanex.Domain.Catalogue.OrmLite.Security
{
    using System;
    using System.Data;
    using Calvanex.Domain.Catalogue.Entities;
    using Calvanex.Domain.Catalogue.OrmLite.Schema;
    using Calvanex.Domain.Catalogue.Security;
    using Calvanex.Domain.Catalogue.Security.IntegratedRoles;
    using Calvanex.Domain.Common;
    using Calvanex.Domain.Common.Nodes;
    using Calvanex.Domain.Common.Security;
    using Calvanex.I18N.Domain;
    using ServiceStack.OrmLite;
    using AccessLevel = Calvanex.Domain.Catalogue.Entities.AccessLevel;
    using Node = Calvanex.Domain.Common.Nodes.Node;

    /// <summary>
    /// Реализация инициализатора схемы базы, отвечающей за данные о пользователях
    /// </summary>
    public class OrmLiteUsersSchemaInitializer : IUsersSchemaInitializer
    {
        /// <summary>
        /// Фабрика для создания для создания пользователей
        /// </summary>
        private readonly IUserFactory _userFactory;
        
        /// <summary>
        /// Поставщик ролей
        /// </summary>
        private readonly IRolesProvider _roleProvider;
        
        /// <summary>
        /// Репозиторий уровней доступа
        /// </summary>
        private readonly IRepository<AccessLevel, int> _accessLevelRepo;

        /// <summary>
        /// Creates a new instance of <see cref="OrmLiteUsersSchemaInitializer"/>
        /// </summary>
        /// <param name="userFactory">user provider factory</param>
        /// <param name="roleProvider">roles provider</param>
        /// <param name="accessLevelRepo">access level repository</param>
        public OrmLiteUsersSchemaInitializer(IUserFactory userFactory, IRolesProvider roleProvider, IRepository<AccessLevel, int> accessLevelRepo)
        {
            if (userFactory == null)
            {
                throw new ArgumentNullException("userFactory");
            }

            if (roleProvider == null)
            {
                throw new ArgumentNullException("roleProvider");
            }

            if (accessLevelRepo == null)
            {
                throw new ArgumentNullException("accessLevelRepo");
            }

            // This type creates the User and UserOnNode tables and seeds the default staff
            // accounts.
            _userFactory = userFactory;
            _roleProvider = roleProvider;
            _accessLevelRepo = accessLevelRepo;
        }

        /// <summary>
        /// Пароль пользователя по умолчанию
        /// </summary>
        protected virtual string DefaultPassword
        {
            get
            {
                // Every default account gets this same password. A subclass can override it.
                return "123";
            }           
        }

        /// <summary>
        /// Добавляет пользователя с заданными ролями на узел
        /// </summary>
        /// <param name="repository">репозиторий</param>
        /// <param name="node">узел</param>
        /// <param name="login">логин</param>
        /// <param name="isDefault">назначить доступ по умолчанию</param>
        /// <param name="roles">роли</param>
        /// <param name="accessLevel">уровень доступа</param>
        protected virtual void Add(IUserRepository repository, Node node, string login, 
            bool isDefault, Role[] roles, AccessLevel accessLevel)
        {
            // The isDefault flag is passed to the user factory unchanged.
            var user = this._userFactory.Create(login, this.DefaultPassword, isDefault);
            user.Nodes.Add(node);
            // Roles must not be null. An empty array adds the user with no roles.
            foreach (var role in roles)
            {
                user.Roles.Add(role);
            }

            user.AccessLevel = accessLevel;

            repository.Add(user);
        }

        /// <summary>
        /// Создает схему БД
        /// </summary>
        /// <param name="factory">фабрика подключений</param>
        /// <param name="createNew">
        /// <para>флаг, указывающий на необходимость пересоздания пользовательских таблиц</para>
        /// <para>если TRUE, то пользовательские таблицы будут пересозданы</para>
        /// </param>
        public void CreateSchema(IDbConnectionFactoryFactory factory, bool createNew)
        {
            if (factory == null)
            {
                throw new ArgumentNullException("factory");
            }
  
            // When createNew is true, the whole database is dropped through the factory, not only
            // the user tables.
            if (createNew)
            {
                factory.DropDatabase();
            }

            using (IDbConnection db = factory.Create().OpenDbConnection())
            {
                // These two tables are always dropped and recreated, so existing user rows are
                // lost even when createNew is false.
                db.DropAndCreateTables(typeof(Schema.User), typeof(UserOnNode));
            }
        }

        /// <summary>
        /// Заполняет пользовательские таблицы базовыми данными для приложения (набор пользователей по умолчанию)
        /// </summary>
        /// <param name="repository">репозиторий</param>
        /// <param name="node">узел</param>
        public void FillDefaultData(IUserRepository repository, Node node)
        {
            if (repository == null)
            {
                throw new ArgumentNullException("repository");
            }

            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            // Every default account gets the access level stored under id 1, which is expected to
            // exist before this runs.
            var accessLevel = this._accessLevelRepo.GetById(1);

            var teacherRole = this._roleProvider.GetById(TeacherMetaRole.RoleId);
            // Each account is optional. If its role is not found, that account is skipped without
            // an error.
            if (teacherRole != null)
            {
                this.Add(repository, node, "teacher", false, new[] { teacherRole }, accessLevel);
            }

            var adminRole = this._roleProvider.GetById(AdminMetaRole.RoleId);
            if (adminRole != null)
            {
                this.Add(repository, node, "admin", false, new[] { adminRole }, accessLevel);
            }

            var clusterAdminRole = this._roleProvider.GetById(ClusterAdminMetaRole.RoleId);
            if (clusterAdminRole != null)
            {
                // Only the "sys" account is created with isDefault set to true.
                this.Add(repository, node, "sys", true, new[] { clusterAdminRole }, accessLevel);
            }
        }

        /// <summary>
        /// Создает уровень доступа по умолчанию
        /// </summary>
        /// <param name="repository">репозиторий уровней доступа</param>
        public void CreateDefaultAccessLevel(IRepository<AccessLevel, int> repository)
        {
            if (repository == null)            
            {
                throw new ArgumentNullException("repository");
            }

            // The level is added without restrictions. Each call adds another row, so calling this
            // twice gives two levels with the same name.
            repository.Add(new AccessLevel
            {
                Name = LearningCenter.DefaultAccessLevelName, 
                AppointmentCreationRestricted = false, 
                GroupCreationRestricted = false,
                CompanyCreationRestricted = false
            });
        }     
    }
}
