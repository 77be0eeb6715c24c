using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Core;
using Calvanex.Courses.Security;
using Calvanex.Domain.Catalogue.OrmLite;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue;
using Calvanex.Domain.Catalogue.OrmLite.Repositories;
using Calvanex.Domain.Exam.NHibernate.ProfileResults;
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.Exam.ProfileResults;
using Calvanex.Domain.LearningCenter;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using NHibernate.Tool.hbm2ddl;
using Xunit;

namespace CoursesTests
{
    /// <summary>
    /// The disconnected profile finisher on the learning-center module's database (its tables
    /// exported from the module's mappings and its schema initializer's views, on a node and so a
    /// schema of the test's own): an employee's profile finished by hand gets a closed result of
    /// that day.
    /// </summary>
    public class ProfileFinishTests : IDisposable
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

        private readonly NodeData _node = new NodeData(Guid.NewGuid(), "pf" + Guid.NewGuid().ToString("N").Substring(0, 8), "test");
        private readonly string _schema;
        private readonly LearningCenterModuleDatabaseContext _database;
        private readonly DisconnectedProfileResultService _service;
        private readonly Guid _employeeId;
        private readonly int _profileId;

        public ProfileFinishTests()
        {
            Installation.Ensure();
            var module = (CalvanexModule)new LearningCenterModuleFactory().CreateModule(_node, typeof(ProfileFinishTests).Assembly, ModuleLoadFlags.Local, ModuleDatabaseProvider.PostgreSql);
            _schema = module.Context.Name + "." + _node.Name;
            var materials = new OwnCipherMaterialsContext(module);
            _database = new LearningCenterModuleDatabaseContext(module.Context, module.Plugins, materials);
            new SchemaExport(_database.GetConfiguration()).Create(false, true);
            new OrmLiteCatalogueSchemaInitializer().CreateSchema(DbConnectionFactoryFactoryResolver.ResolveBy(ModuleDatabaseProvider.PostgreSql), true);
            _database.GetSchemaInitializer().InitializeBeforeNodeCreated(_node, "ru-RU", _database.GetSessionManager(), _database.UnitOfWorkFactory, _database.RepositoryFactory);
            _database.GetSessionManager().Release();

            using (var uow = _database.UnitOfWorkFactory.CreateWrite())
            {
                var group = new Group { Name = "Shift A", Prefix = "SA" + _node.Name, Description = "Shift A", ExamBeginDate = DateTime.Today, ExamEndDate = DateTime.Today.AddDays(30), DurationOfExam = 1 };
                _database.RepositoryFactory.CreateFor<Group, int>().Save(group);
                var employee = new Employee { Name = "Ivan", Surname = "Petrov", Group = group, KnowledgeControlReason = Calvanex.Domain.LearningCenter.NotPersisted.KnowledgeControlReason.Periodical };
                _database.RepositoryFactory.CreateFor<Employee, Guid>().Save(employee);
                var profile = new Profile { Name = "Electrical safety", AlternativeName = "ES" };
                _database.RepositoryFactory.CreateFor<Profile, int>().Save(profile);
                uow.Commit();
                _employeeId = employee.Id;
                _profileId = profile.Id;
            }
            _database.GetSessionManager().Release();

            var connectionFactory = DbConnectionFactoryFactoryResolver.ResolveBy(ModuleDatabaseProvider.PostgreSql).Create();
            _service = new DisconnectedProfileResultService(_database.UnitOfWorkFactory, materials.CourseRepository,
                new OrmLiteCourseRepository(_node, connectionFactory, materials.CourseRepository, new OrmLiteNodeRepository(connectionFactory)),
                new NativeDbConnectionBasedOnExternalSessionManager(_database.GetSessionManager()));
        }

        public void Dispose()
        {
            _database.GetSessionManager().Release();
            Installation.DropSchema(_schema);
        }

        private MonitoringFinishProfile Finish(int profileId)
        {
            return new MonitoringFinishProfile { EmployeeId = _employeeId, ProfileId = profileId, ExamTypeNumber = 0, FinishDateTime = DateTime.Now };
        }

        private ProfileResultSchema[] Results()
        {
            _database.GetSessionManager().Release();
            using (_database.UnitOfWorkFactory.CreateRead())
                return _database.RepositoryFactory.CreateFor<ProfileResultSchema, int>().Where(r => r.ConcreteEmployeeId == _employeeId).ToArray();
        }

        [Fact]
        public void A_profile_finished_by_hand_gets_a_closed_result_of_the_day()
        {
            _service.FinishProfile(new[] { Finish(_profileId) }, false, true, null, "P-1", true);

            var result = Assert.Single(Results());
            Assert.Equal(_profileId, result.ConcreteProfileId);
            Assert.True(result.IsClosed);
            Assert.True(result.ManualFinish);
            Assert.Equal(DateTime.Today, result.DatePassed);
            Assert.Equal("P-1", result.ProtocolNumber);
            Assert.Equal(Calvanex.Domain.Exam.KnowledgeControlReason.Periodical, result.KnowledgeControlReason);
        }

        [Fact]
        public void A_result_read_and_written_back_keeps_its_protocol_number_and_manual_finish()
        {
            _service.FinishProfile(new[] { Finish(_profileId) }, false, true, null, "P-1", true);

            using (var uow = _database.UnitOfWorkFactory.Create())
            {
                var repository = new DisconnectedProfileResultRepository(new NativeDbConnectionBasedOnExternalSessionManager(_database.GetSessionManager()));
                var loaded = repository.GetAll(new List<Guid> { _employeeId }).ToArray();
                foreach (var result in loaded)
                {
                    result.NextDate = null;
                }
                repository.Update(loaded);
                uow.Commit();
            }

            var stored = Assert.Single(Results());
            Assert.Equal("P-1", stored.ProtocolNumber);
            Assert.True(stored.ManualFinish);
            Assert.True(stored.IsClosed);
        }

        [Fact]
        public void A_batch_naming_an_unknown_profile_fails_and_writes_nothing()
        {
            Assert.Throws<InvalidOperationException>(() =>
                _service.FinishProfile(new[] { Finish(_profileId), Finish(_profileId + 1000) }, false, true, null, null, true));

            Assert.Empty(Results());
        }
    }
}
