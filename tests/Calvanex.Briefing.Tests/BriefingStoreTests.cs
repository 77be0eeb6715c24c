/*
 * Builds the briefing module through its factory, with this assembly as the module's own, on a
 * node created for each test instance, so each test works in its own PostgreSQL schema.
 * CreateSchema must run first in each test. It exports the automapped tables and then runs the
 * module's schema initializer, which adds its own first data. Tests then write inside a write unit
 * of work, release the session, and read back inside a read unit of work. The tests cover saving,
 * soft and hard deletion, and the materials updater's job flags. Dispose releases the module's
 * session and drops the schema.
 */
using System;
using System.Linq;
using Calvanex.Briefing.Domain;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.NotPersisted;
using Calvanex.Configuration;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using NHibernate.Tool.hbm2ddl;
using Xunit;
using BriefingEntity = Calvanex.Briefing.Domain.Entities.Briefing;
using JournalEntity = Calvanex.Briefing.Domain.Entities.Journal;

namespace Calvanex.Briefing.Tests
{
    /// <summary>
    /// The briefing module as its factory creates it (this assembly as the module's own), its
    /// database on a node (and so a schema) of this test's own: the tables exported from the
    /// module's automapping, then its schema initializer (indexes, views, column changes and first data);
    /// entities saved and read back through the module's repositories and units of work.
    /// </summary>
    public partial class BriefingStoreTests : IDisposable
    {
        /// <summary>
        /// The node name is "b" plus eight hex characters, so each test instance gets a schema name
        /// of its own.
        /// </summary>
        private readonly NodeData _node = new NodeData(Guid.NewGuid(), "b" + Guid.NewGuid().ToString("N").Substring(0, 8), "test");
        private readonly BriefingModule _module;
        private readonly string _schema;

        /// <summary>
        /// xUnit builds a new instance for every test, so every test gets its own module, node and
        /// schema. Ensure comes first because the platform's root is fixed at first use.
        /// </summary>
        public BriefingStoreTests()
        {
            Installation.Ensure();
            _module = (BriefingModule)new BriefingModuleFactory().CreateModule(_node, typeof(BriefingStoreTests).Assembly, ModuleLoadFlags.Local, ModuleDatabaseProvider.PostgreSql);
            // The schema name is the module context's name and the node name joined by a dot.
            // Dispose drops a schema with this name.
            _schema = _module.Context.Name + "." + _node.Name;
        }

        /// <summary>
        /// Create(false, true) does not print the DDL script but runs it against the database. The
        /// initializer then adds indexes, views, column changes and first data for the "ru-RU"
        /// culture.
        /// </summary>
        private BriefingModuleDatabaseContext CreateSchema()
        {
            var database = (BriefingModuleDatabaseContext)_module.Database;
            new SchemaExport(database.GetConfiguration()).Create(false, true);
            database.GetSchemaInitializer().InitializeBeforeNodeCreated(_node, "ru-RU", database.GetSessionManager(), database.UnitOfWorkFactory, database.RepositoryFactory);
            database.GetSessionManager().Release();
            return database;
        }

        [Fact]
        public void Briefing_WithItsInstructionAndJournalEntry_IsSavedAndReadBack()
        {
            var database = CreateSchema();
            var repositories = database.RepositoryFactory;
            // A fixed date with no fractional seconds, so the round trip can be compared for exact
            // equality.
            var actualDate = new DateTime(2026, 3, 4, 8, 30, 0);

            using (var uow = database.UnitOfWorkFactory.CreateWrite())
            {
                var instruction = new Instruction { Name = "Fire safety", Path = "fire-safety.eip", IsPeriodic = true };
                repositories.CreateFor<Instruction, int>().Save(instruction);
                var briefing = new BriefingEntity { Name = "Primary briefing", Code = "PB-1", QuestionsInTicket = 5, MaxErrors = 1 };
                repositories.CreateFor<BriefingEntity, int>().Save(briefing);
                // The set refers to the saved briefing and holds the saved instruction, and is
                // saved after both.
                var set = new BriefingInstructionSet { Briefing = briefing };
                set.Instructions.Add(instruction);
                repositories.CreateFor<BriefingInstructionSet, int>().Save(set);
                var worker = new Worker { Name = "Ivanov", SecondName = "Ivan", Number = "T-100" };
                repositories.CreateFor<Worker, int>().Save(worker);
                repositories.CreateFor<BriefingTestResult, int>().Save(new BriefingTestResult
                {
                    Worker = worker,
                    Briefing = briefing,
                    BriefingType = BriefingType.Primary,
                    ActualDate = actualDate,
                    IsPassed = true,
                    IsComplete = true,
                    AttemptNumber = 1
                });
                repositories.CreateFor<JournalEntity, int>().Save(new JournalEntity { Name = "Workplace journal", TemplatePath = "workplace.xslt", IsUserTemplate = true });
                uow.Commit();
            }
            // Releases the write session so the reads below go through a new session rather than
            // the one that saved the entities.
            database.GetSessionManager().Release();

            using (database.UnitOfWorkFactory.CreateRead())
            {
                // Single fails unless exactly one set belongs to the briefing, which checks that
                // the link was saved once.
                var readSet = repositories.CreateFor<BriefingInstructionSet, int>().Single(s => s.Briefing.Name == "Primary briefing");
                Assert.Equal("PB-1", readSet.Briefing.Code);
                Assert.Equal(new[] { "Fire safety" }, readSet.Instructions.Select(i => i.Name).ToArray());

                var entry = repositories.CreateFor<BriefingTestResult, int>().Single(r => r.Briefing.Id == readSet.Briefing.Id);
                Assert.Equal("Ivanov", entry.Worker.Name);
                Assert.Equal(actualDate, entry.ActualDate);
                Assert.Equal(BriefingType.Primary, entry.BriefingType);
                Assert.True(entry.IsPassed);

                // The initializer's journal templates, and the one saved here.
                var journals = repositories.CreateFor<JournalEntity, int>().ToList();
                // Six is the initializer's five plus the one saved above. The Single below also
                // requires that none of the initializer's templates is a user template.
                Assert.Equal(6, journals.Count);
                Assert.Equal("workplace.xslt", journals.Single(j => j.IsUserTemplate).TemplatePath);
            }
        }

        /// <summary>
        /// Deleting an unlocked briefing only sets IsActive to false, deleting a locked one changes
        /// nothing, and deleting a journal template removes its row.
        /// </summary>
        [Fact]
        public void Delete_DeactivatesABriefing_KeepsALockedOne_AndRemovesAJournalTemplate()
        {
            var database = CreateSchema();
            var repositories = database.RepositoryFactory;
            int ownId, lockedId, journalId;
            using (var uow = database.UnitOfWorkFactory.CreateWrite())
            {
                var own = new BriefingEntity { Name = "Own briefing" };
                var locked = new BriefingEntity { Name = "Installed briefing", IsLocked = true };
                var journal = new JournalEntity { Name = "Old journal", TemplatePath = "old.xslt", IsUserTemplate = true };
                repositories.CreateFor<BriefingEntity, int>().Save(own);
                repositories.CreateFor<BriefingEntity, int>().Save(locked);
                repositories.CreateFor<JournalEntity, int>().Save(journal);
                var worker = new Worker { Name = "Petrov" };
                repositories.CreateFor<Worker, int>().Save(worker);
                // This test result refers to the briefing that is deleted below. After the
                // deletion it must still resolve to that briefing, which a hard delete would not
                // allow.
                repositories.CreateFor<BriefingTestResult, int>().Save(new BriefingTestResult { Worker = worker, Briefing = own, ActualDate = DateTime.Today, IsPassed = true });
                uow.Commit();
                // Ids are read after Commit, once the saves have been flushed.
                ownId = own.Id;
                lockedId = locked.Id;
                journalId = journal.Id;
            }
            database.GetSessionManager().Release();

            using (var uow = database.UnitOfWorkFactory.CreateWrite())
            {
                // Deletes by id for one briefing and by entity for the other, so both delete paths
                // are exercised.
                repositories.CreateFor<BriefingEntity, int>().DeleteById(ownId);
                repositories.CreateFor<BriefingEntity, int>().Delete(repositories.CreateFor<BriefingEntity, int>().GetById(lockedId));
                repositories.CreateFor<JournalEntity, int>().DeleteById(journalId);
                uow.Commit();
            }
            database.GetSessionManager().Release();

            using (database.UnitOfWorkFactory.CreateRead())
            {
                var briefings = repositories.CreateFor<BriefingEntity, int>();
                Assert.False(briefings.GetById(ownId).IsActive);
                Assert.True(briefings.GetById(lockedId).IsActive);
                Assert.Equal("Own briefing", repositories.CreateFor<BriefingTestResult, int>().Single(r => r.Worker.Name == "Petrov").Briefing.Name);
                // GetById returns null here, which shows the journal template was removed rather
                // than deactivated.
                Assert.Null(repositories.CreateFor<JournalEntity, int>().GetById(journalId));
            }
        }

        /// <summary>
        /// The update fails because it has no packages to install. Because the job was flagged as
        /// started from the UI, the failure must be reported in the shared settings.
        /// </summary>
        [Fact]
        public void MaterialsUpdate_WithNoPackagesToInstall_ReportsItsFailureToTheJobStartedFromTheUi()
        {
            var database = CreateSchema();
            var sessionManager = database.GetSessionManager();
            // GetWithoutCache reads the settings row directly, so the flag set below and the
            // values checked after the update are not taken from a cache.
            var settings = Config.GetWithoutCache<BaseConfiguration>(sessionManager);
            settings.JobFromUIStart = true;
            Config.Set(settings, sessionManager);

            // Runs synchronously; the settings are read back only after it returns.
            _module.GetUpdater().Update();

            settings = Config.GetWithoutCache<BaseConfiguration>(database.GetSessionManager());
            Assert.False(settings.JobFromUIStart);
            Assert.False(settings.JobStatus);
            // The update resets the UI-start flag, marks the job as failed, and stores the
            // localized update-error text.
            Assert.Equal(Calvanex.I18N.Briefing.Briefing.UpdateError, settings.JobMessage);
        }

        /// <summary>
        /// Releases the module's session before its schema is dropped.
        /// </summary>
        public void Dispose()
        {
            ((ISessionManagerProvider)_module.Database).GetSessionManager().Release();
            Installation.DropSchema(_schema);
        }
    }
}
