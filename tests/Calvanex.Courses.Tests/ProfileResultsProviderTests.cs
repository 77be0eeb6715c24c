using System;
using System.Linq;
using Calvanex.Core;
using Calvanex.Courses.Security;
using Calvanex.Domain.Catalogue.OrmLite;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue;
using Calvanex.Domain.Catalogue.OrmLite.Repositories;
using Calvanex.Domain.Exam;
using Calvanex.Domain.Exam.Attempts;
using Calvanex.Domain.Exam.NHibernate.Attempts;
using Calvanex.Domain.Exam.NHibernate.ProfileResults;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.Exam.NHibernate.Schema.Views;
using Calvanex.Domain.Exam.ProfileResults;
using Calvanex.Domain.LearningCenter;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using Calvanex.Domain.Common;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using NHibernate.Tool.hbm2ddl;
using Xunit;

namespace CoursesTests
{
    /// <summary>
    /// The profile results provider (as the notification executor factory wires it) on the learning-center module's database (its tables
    /// exported from the module's mappings and its schema initializer's views, on a node and so a
    /// schema of the test's own): an employee's directly assigned profile is found, paged, and
    /// named by the lookup.
    /// </summary>
    public class ProfileResultsProviderTests : IDisposable
    {
        /// <summary>
        /// The module's materials with a cipher of the test's own (no distribution info is made).
        /// </summary>
        private class OwnCipherMaterialsContext : CalvanexModuleMaterialsContext
        {
            public OwnCipherMaterialsContext(CalvanexModule module) : base(module) { }

            protected override ICryptoService CreateCryptoService()
            {
                return new CryptoService(new byte[] { 0x11, 0x22, 0x33, 0x44 });
            }
        }

        private readonly NodeData _node = new NodeData(Guid.NewGuid(), "pr" + Guid.NewGuid().ToString("N").Substring(0, 8), "test");
        private readonly string _schema;
        private readonly LearningCenterModuleDatabaseContext _database;
        private readonly NHibernateProfileResultsProvider _provider;
        private readonly Guid _employeeId;
        private readonly int _profileId;

        public ProfileResultsProviderTests()
        {
            Installation.Ensure();
            var module = (CalvanexModule)new LearningCenterModuleFactory().CreateModule(_node, typeof(ProfileResultsProviderTests).Assembly, ModuleLoadFlags.Local, ModuleDatabaseProvider.PostgreSql);
            _schema = module.Context.Name + "." + _node.Name;
            var materials = new OwnCipherMaterialsContext(module);
            _database = new LearningCenterModuleDatabaseContext(module.Context, module.Plugins, materials);
            new SchemaExport(_database.GetConfiguration()).Create(false, true);
            new OrmLiteCatalogueSchemaInitializer().CreateSchema(DbConnectionFactoryFactoryResolver.ResolveBy(ModuleDatabaseProvider.PostgreSql), true);
            _database.GetSchemaInitializer().InitializeBeforeNodeCreated(_node, "ru-RU", _database.GetSessionManager(), _database.UnitOfWorkFactory, _database.RepositoryFactory);
            _database.GetSessionManager().Release();

            using (var uow = _database.UnitOfWorkFactory.CreateWrite())
            {
                var group = new Group { Name = "Shift A", Prefix = "SA" + _node.Name, Description = "Shift A", ExamBeginDate = DateTime.Today, ExamEndDate = DateTime.Today.AddDays(30), DurationOfExam = 1, IsActive = true };
                _database.RepositoryFactory.CreateFor<Group, int>().Save(group);
                var employee = new Employee { Name = "Ivan", Surname = "Petrov", Group = group, KnowledgeControlReason = Calvanex.Domain.LearningCenter.NotPersisted.KnowledgeControlReason.Periodical, IsActive = true };
                _database.RepositoryFactory.CreateFor<Employee, Guid>().Save(employee);
                var profile = new Profile { Name = "Electrical safety", AlternativeName = "ES" };
                _database.RepositoryFactory.CreateFor<Profile, int>().Save(profile);
                profile.Employees.Add(employee);
                uow.Commit();
                _employeeId = employee.Id;
                _profileId = profile.Id;
            }
            _database.GetSessionManager().Release();

            _provider = new NHibernateProfileResultsProvider(_database.RepositoryFactory, null,
                new FlattenedProfileResultRepositoryWithJoinInMemory(new NativeDbConnectionBasedOnExternalSessionManager(_database.GetSessionManager())), null);
        }

        public void Dispose()
        {
            _database.GetSessionManager().Release();
            Installation.DropSchema(_schema);
        }

        [Fact]
        public void An_assigned_profile_is_paged_for_its_employee_and_named_by_the_lookup()
        {
            var page = _provider.Filter(new ProfileResultsFilter { EmployeeIds = new[] { _employeeId }, ExcludeFailedProfiles = true }, new PagingValues { PageNumber = 1, PageSize = 10 });

            Assert.Equal(1, page.TotalCount);
            var row = Assert.Single(page.Entities);
            Assert.Equal(_profileId, row.ProfileId);
            Assert.Empty(_provider.Filter(new ProfileResultsFilter { EmployeeIds = new[] { _employeeId } }, new PagingValues { PageNumber = 2, PageSize = 10 }).Entities);
            Assert.Equal(new[] { row.EmployeeFullName }, _provider.LookupEmployeesNames(null, null, null, "petrov", 5));
        }

        [Fact]
        public void An_attempt_without_a_profile_result_is_read_from_the_flattened_results()
        {
            using (var uow = _database.UnitOfWorkFactory.CreateWrite())
            {
                _database.RepositoryFactory.CreateFor<ExamAttemptSchema, Guid>().Save(new ExamAttemptSchema
                {
                    Id = Guid.NewGuid(), EmployeeMapped = new CachedEmployeeSchema { Number = "T-1", Name = "Ivan", Surname = "Petrov" },
                    SiteMapped = new CurrentNodeSiteSchema(), StartTime = DateTime.Now, ConcreteEmployeeId = _employeeId
                }, true);
                uow.Commit();
            }
            _database.GetSessionManager().Release();

            using (_database.UnitOfWorkFactory.CreateRead())
            {
                Assert.Null(Assert.Single(_database.RepositoryFactory.CreateFor<FlattenedResult, Guid>().ToList()).ConcreteProfileId);
                var filter = new AttemptsFilter { AttemptTypes = new[] { AttemptType.Exam }, ProfileIds = new[] { _profileId } };
                Assert.Empty(new EmployeeFirstLetterProvider(_database.RepositoryFactory).GetSurnameFirstLetters(filter));
            }
        }
    }
}
