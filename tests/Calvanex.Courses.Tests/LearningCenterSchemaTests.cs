/*
 * Each test gets a new node with a random "lc" name. It creates the learning-center module for
 * that node from this assembly on PostgreSQL and works in the schema "<module context name>.<node
 * name>". Dispose releases the module's session manager and drops that schema. Tables are exported
 * from the module's NHibernate mappings with SchemaExport, then checked with plain SQL through
 * Installation. The schema initializer runs only with a materials context whose cipher is built
 * in, and without one, getting the initializer throws. One test checks that once-only
 * notifications already recorded are filtered out of the candidates.
 */
using System;
using System.IO;
using System.Linq;
using Calvanex.Core;
using Calvanex.Courses.Security;
using Calvanex.Domain.Catalogue.OrmLite;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue;
using Calvanex.Domain.LearningCenter;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using NHibernate.Tool.hbm2ddl;
using Xunit;

namespace CoursesTests
{
    /// <summary>
    /// The learning-center module as its factory creates it (this assembly as the module's own) on a
    /// node, and so a schema, of the test's own: the tables exported from the module's mappings,
    /// then its schema initializer (views, indexes, first data).
    /// </summary>
    public class LearningCenterSchemaTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own node name and
        /// schema, e.g. "lc" plus 8 hex digits.
        /// </summary>
        private readonly NodeData _node = new NodeData(Guid.NewGuid(), "lc" + Guid.NewGuid().ToString("N").Substring(0, 8), "test");
        private readonly IModule _module;
        private readonly string _schema;

        public LearningCenterSchemaTests()
        {
            // Ensure is empty; calling it runs Installation's static constructor, which sets the
            // root folder, creates the database and stores the connection string before the module
            // is created.
            Installation.Ensure();
            _module = new LearningCenterModuleFactory().CreateModule(_node, typeof(LearningCenterSchemaTests).Assembly, ModuleLoadFlags.Local, ModuleDatabaseProvider.PostgreSql);
            // This must be the schema that SchemaExport creates, because the SQL checks below and
            // Dispose address the tables through it.
            _schema = _module.Context.Name + "." + _node.Name;
        }

        public void Dispose()
        {
            ((ISessionManagerProvider)_module.Database).GetSessionManager().Release();
            // The drop cascades, so tables, views and rows made by the test go with the schema.
            Installation.DropSchema(_schema);
        }

        [Fact]
        public void Module_tables_are_exported_from_its_mappings()
        {
            var database = (LearningCenterModuleDatabaseContext)_module.Database;

            // Create(false, true) does not print the script but runs it against the database.
            new SchemaExport(database.GetConfiguration()).Create(false, true);

            // "group" is quoted because it is a reserved word. to_regclass gives null for a
            // missing table, and that null is not a string, so IsType fails for any table the
            // export did not make.
            foreach (var table in new[] { "profile", "profilecourse", "employee", "\"group\"", "additionalevent", "reports", "attempts", "profileresults",
                "studyflows", "studyflow___employee", "employee___profile", "group___profile", "appointment___employee", "company___profile" })
                Assert.IsType<string>(Installation.Scalar($"SELECT to_regclass('\"{_schema}\".{table}')::text"));
            // The repository needs an open unit of work, and a freshly exported table has no
            // profiles.
            using (database.UnitOfWorkFactory.CreateRead())
                Assert.Empty(database.RepositoryFactory.CreateFor<Profile, int>().ToList());
        }

        /// <summary>
        /// The module's materials with a cipher of the test's own (no distribution info is made):
        /// the test begins behind the distribution check, with the code's own repositories.
        /// </summary>
        private class OwnCipherMaterialsContext : CalvanexModuleMaterialsContext
        {
            public OwnCipherMaterialsContext(CalvanexModule module) : base(module) { }

            /// <summary>
            /// This replaces the cipher the base would take from the distribution info, so the
            /// materials context can be built without that file (compare the last test).
            /// </summary>
            protected override ICryptoService CreateCryptoService()
            {
                return new CryptoService(new byte[] { 0x11, 0x22, 0x33, 0x44 });
            }
        }

        [Fact]
        public void Schema_initializer_makes_the_views_and_first_data()
        {
            var module = (CalvanexModule)_module;
            // The context is built directly with the own-cipher materials rather than taken from
            // _module.Database, whose materials would need the distribution info.
            var database = new LearningCenterModuleDatabaseContext(module.Context, module.Plugins, new OwnCipherMaterialsContext(module));
            new SchemaExport(database.GetConfiguration()).Create(false, true);
            // The catalogue schema the default node's initialization makes (this node is another one).
            new OrmLiteCatalogueSchemaInitializer().CreateSchema(DbConnectionFactoryFactoryResolver.ResolveBy(ModuleDatabaseProvider.PostgreSql), true);
            // An excerpt that can't be read (no distribution info here to decrypt it) is reported by the
            // import, and the initialization goes on.
            var unreadableExcerpt = Path.Combine(CalvanexPaths.Default.Excerpts, _node.Name + ".ene");
            // The Excerpts folder may not exist yet in the run's fresh installation root, so it is
            // created before the file is written.
            Directory.CreateDirectory(CalvanexPaths.Default.Excerpts);
            File.WriteAllText(unreadableExcerpt, "not an excerpt");

            try
            {
                // The before-node-created step, with culture "ru-RU", runs first and its session
                // is released; the after-node-created step then gets a fresh one.
                database.GetSchemaInitializer().InitializeBeforeNodeCreated(_node, "ru-RU", database.GetSessionManager(), database.UnitOfWorkFactory, database.RepositoryFactory);
                database.GetSessionManager().Release();
                database.GetSchemaInitializer().InitializeAfterNodeCreated(_node, database.GetSessionManager(), database.UnitOfWorkFactory, database.RepositoryFactory);
                database.GetSessionManager().Release();

                // Exactly one view of each name must exist in this test's schema, so the
                // initializer made them here and not only elsewhere.
                foreach (var view in new[] { "employeeprofilecache", "finishedcoursesbyprofile", "lastscheduledexam", "flattenedresults" })
                    Assert.Equal(1L, Installation.Scalar($"SELECT count(*) FROM information_schema.views WHERE table_schema = '{_schema}' AND table_name = '{view}'"));
                using (database.UnitOfWorkFactory.CreateRead())
                    Assert.NotEmpty(database.RepositoryFactory.CreateFor<Profile, int>().ToList());
                // The first data must include groups and study flows as well as profiles; "group"
                // is quoted as a reserved word.
                Assert.NotEqual(0L, Installation.Scalar($"SELECT count(*) FROM \"{_schema}\".\"group\""));
                Assert.NotEqual(0L, Installation.Scalar($"SELECT count(*) FROM \"{_schema}\".studyflows"));
            }
            finally
            {
                // Released and deleted even when an assertion fails, because the excerpt lies in
                // the run's shared installation folder, where other tests would find it.
                database.GetSessionManager().Release();
                File.Delete(unreadableExcerpt);
            }
        }

        [Fact]
        public void Once_only_notifications_already_sent_are_left_out()
        {
            var database = (LearningCenterModuleDatabaseContext)_module.Database;
            new SchemaExport(database.GetConfiguration()).Create(false, true);
            Guid sentTo = Guid.NewGuid(), notSentTo = Guid.NewGuid();
            using (var uow = database.UnitOfWorkFactory.CreateWrite())
            {
                // One recorded notification, for (sentTo, profile 1), committed so that a separate
                // native connection can read it.
                database.RepositoryFactory.CreateFor<OnceSentNotification, int>().Save(new OnceSentNotification { CreatedAt = DateTime.Now, EmployeeId = sentTo, ProfileId = 1 });
                uow.Commit();
            }
            database.GetSessionManager().Release();

            // This repository reads through a native connection taken from the same session
            // manager, not through NHibernate mappings.
            var repository = new DisconnectedOnceSentNotificationRepository(new NativeDbConnectionBasedOnExternalSessionManager(database.GetSessionManager()));
            using (database.UnitOfWorkFactory.CreateRead())
            {
                // Of three candidates, only (sentTo, 1) matches the recorded row.
                var toSend = repository.GetAll(new[]
                {
                    new MonitoringFlattenedProfileResult { EmployeeId = sentTo, ProfileId = 1 },
                    new MonitoringFlattenedProfileResult { EmployeeId = sentTo, ProfileId = 2 },
                    new MonitoringFlattenedProfileResult { EmployeeId = notSentTo, ProfileId = 1 }
                });

                // The remaining candidates keep their input order: (sentTo, 2), then (notSentTo,
                // 1), which gives profile ids "2", "1".
                Assert.Equal(new[] { "2", "1" }, toSend.Select(r => r.ProfileId.ToString()).ToArray());
                Assert.DoesNotContain(toSend, r => r.EmployeeId == sentTo && r.ProfileId == 1);
            }
        }

        [Fact]
        public void Schema_initializer_refuses_without_the_distribution_info()
        {
            // The module created by the factory has no distribution info file in the installation
            // root.
            var database = (LearningCenterModuleDatabaseContext)_module.Database;

            // The course packages' cipher comes from the installation's distribution info; none is
            // made here, so the module's materials (and its schema initializer) are refused.
            var refusal = Assert.Throws<System.IO.FileNotFoundException>(() => database.GetSchemaInitializer());
            // The exception type alone would not show which file was missing; the message names
            // the distribution info.
            Assert.Contains("Distribution info", refusal.Message);
        }
    }
}
