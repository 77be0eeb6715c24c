/*
 * Each test creates nodes through CreateNode, each with the learning-center schema exported and
 * renamed to "Calvanex.<node>", the name the jobs connect to; Dispose drops every schema recorded.
 * OnNode opens a connection to one node's schema, runs an action on it as INativeDbConnection and
 * returns the result; tests return 0 when they need none. The sync jobs run against the central
 * node and the branch's tables are checked afterwards. SharedMaterials records what a job shares,
 * and Nodes gives the settings job a fixed list of nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.OrmLite;
using Calvanex.Domain.Catalogue.OrmLite.Repositories;
using Calvanex.Domain.Common.Nodes;
using Calvanex.Domain.LearningCenter;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.Jobs;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using NHibernate.Tool.hbm2ddl;
using Xunit;

namespace CoursesTests
{
    /// <summary>
    /// The learning-center node jobs between two nodes of the test's own (a central one and a branch
    /// one), each with the module's exported schema, through the nodes' own repositories.
    /// </summary>
    public class NodeJobsTests : IDisposable
    {
        /// <summary>
        /// Holds the renamed schema names, dropped by Dispose even when a test fails.
        /// </summary>
        private readonly List<string> _schemas = new List<string>();

        public void Dispose()
        {
            _schemas.ForEach(Installation.DropSchema);
        }

        private string CreateNode()
        {
            Installation.Ensure();
            var node = new NodeData(Guid.NewGuid(), "nj" + Guid.NewGuid().ToString("N").Substring(0, 8), "test");
            var module = new LearningCenterModuleFactory().CreateModule(node, typeof(NodeJobsTests).Assembly, ModuleLoadFlags.Local, ModuleDatabaseProvider.PostgreSql);
            var database = (LearningCenterModuleDatabaseContext)module.Database;
            // The export goes into "<module context name>.<node>", and the session manager is
            // released before that schema is renamed.
            new SchemaExport(database.GetConfiguration()).Create(false, true);
            ((ISessionManagerProvider)database).GetSessionManager().Release();
            // The jobs join a node's database in the schema of the installation's module
            // ("Calvanex.<node>"); the test assembly's module exports it under its own name.
            Installation.DropSchema("Calvanex." + node.Name);
            // Any schema already under the target name was dropped just before this step, so the
            // rename cannot collide with it.
            Installation.Scalar($"ALTER SCHEMA \"{module.Context.Name}.{node.Name}\" RENAME TO \"Calvanex.{node.Name}\"");
            // A name is recorded only after the rename, so Dispose drops the schema that actually
            // exists.
            _schemas.Add("Calvanex." + node.Name);
            return node.Name;
        }

        private static T OnNode<T>(string node, Func<INativeDbConnection, T> action)
        {
            // The connection is disposed as soon as the action returns, so the action must finish
            // its reads inside; a lazy sequence returned from it would run on a closed connection.
            using (var connection = new PostgreSqlDbConntectionFactory("Calvanex." + node).OpenDbConnection())
                return action(new NativeDbConnectionBasedOnDbConnection(connection));
        }

        private class SharedMaterials : IBulkSwitchOfShareableMaterialsService
        {
            public readonly List<Guid> Shared = new List<Guid>();

            /// <summary>
            /// Calls accumulate, so the test sees everything shared across the job, compared
            /// without regard to order.
            /// </summary>
            public void Share(ICollection<Guid> materialIds) => Shared.AddRange(materialIds);
        }

        [Fact]
        public void Sync_copies_profiles_with_their_courses_and_events_to_the_node_then_shares_global_materials()
        {
            string central = CreateNode(), branch = CreateNode();
            // keptCourse is on both nodes, newCourse only on the central node, and oldCourse only
            // on the branch.
            Guid keptCourse = Guid.NewGuid(), newCourse = Guid.NewGuid(), oldCourse = Guid.NewGuid();
            var profile = new Profile { Name = "Welders", IsGlobal = true, Periodicity = 12 };
            OnNode(central, c =>
            {
                new DisconnectedProfileRepository(c).Insert(profile);
                new DisonnectedProfileCourseRepository(c).Insert(new ProfileCourse { MaterialId = keptCourse, Profile = profile }, new ProfileCourse { MaterialId = newCourse, Profile = profile });
                new DisconnectedProfileAdditionalEventRepository(c).Insert(new ProfileAdditionalEvent { ProfileId = profile.Id, ProfileName = "Welders", AdditionalEventName = "Briefing", AdditionalEventType = (int)AdditionalEventType.Test });
                return 0;
            });
            OnNode(branch, c =>
            {
                // The branch has its own "Welders", not global and with periodicity 1, which the
                // sync must overwrite by name, plus "Others", which it must keep.
                var own = new Profile { Name = "Welders", Periodicity = 1 };
                new DisconnectedProfileRepository(c).Insert(own, new Profile { Name = "Others" });
                new DisonnectedProfileCourseRepository(c).Insert(new ProfileCourse { MaterialId = keptCourse, Profile = own }, new ProfileCourse { MaterialId = oldCourse, Profile = own });
                return 0;
            });
            var shared = new SharedMaterials();

            // The job runs on the central node's connection with the profile to copy and the
            // branch's name as its target.
            OnNode(central, c => new SyncProfileOnNodesCalvanexJob(new[] { profile }, new[] { branch }, null,
                new DisonnectedProfileCourseRepository(c), new DisconnectedProfileAdditionalEventRepository(c), shared).Execute());

            OnNode(branch, c =>
            {
                var profiles = new DisconnectedProfileRepository(c).GetAll().ToDictionary(p => p.Id);
                var welders = profiles.Values.Single(p => p.Name == "Welders");
                // There are still two profiles, so "Welders" was matched by name and updated
                // rather than added, and "Others" was kept.
                Assert.Equal(2, profiles.Count);
                Assert.True(welders.IsGlobal);
                Assert.Equal(12, welders.Periodicity);
                // The branch's course set for Welders now equals the central one: oldCourse is
                // gone and newCourse is added.
                Assert.Equal(new[] { keptCourse, newCourse }.OrderBy(g => g),
                    new DisonnectedProfileCourseRepository(c).GetAll(profiles).Where(pc => pc.Profile == welders).Select(pc => pc.MaterialId).OrderBy(g => g));
                var briefing = Assert.Single(new DisconnectedProfileAdditionalEventRepository(c).GetAll());
                Assert.Equal(("Welders", "Briefing", (int)AdditionalEventType.Test), (briefing.ProfileName, briefing.AdditionalEventName, briefing.AdditionalEventType));
                return 0;
            });
            // What was shared is exactly the central profile's courses.
            Assert.Equal(new[] { keptCourse, newCourse }.OrderBy(g => g), shared.Shared.OrderBy(g => g));
        }

        [Fact]
        public void Sync_leaves_a_node_holding_a_profile_name_twice_unchanged_and_shares_nothing()
        {
            string central = CreateNode(), branch = CreateNode();
            var profile = new Profile { Name = "Welders", IsGlobal = true };
            OnNode(central, c =>
            {
                new DisconnectedProfileRepository(c).Insert(profile);
                new DisonnectedProfileCourseRepository(c).Insert(new ProfileCourse { MaterialId = Guid.NewGuid(), Profile = profile });
                return 0;
            });
            OnNode(branch, c =>
            {
                // Two branch profiles share the name the job matches by.
                new DisconnectedProfileRepository(c).Insert(new Profile { Name = "Welders" }, new Profile { Name = "Welders" });
                return 0;
            });
            var shared = new SharedMaterials();

            var failure = Assert.Throws<AggregateException>(() => OnNode(central, c => new SyncProfileOnNodesCalvanexJob(new[] { profile }, new[] { branch }, null,
                new DisonnectedProfileCourseRepository(c), new DisconnectedProfileAdditionalEventRepository(c), shared).Execute()));

            // The job reports its failure as an AggregateException whose inner exception is an
            // ArgumentException.
            Assert.IsType<ArgumentException>(failure.InnerException);
            // No courses were written to the branch, and nothing was shared.
            Assert.Equal(0L, Installation.Scalar($"SELECT count(*) FROM \"Calvanex.{branch}\".profilecourse"));
            Assert.Empty(shared.Shared);
        }

        private class Nodes : OrmLiteNodeRepository
        {
            private readonly string[] _names;

            public Nodes(params string[] names) : base(new PostgreSqlDbConntectionFactory("unused")) => _names = names;

            /// <summary>
            /// The node list is the given names alone, each with a new id on every call.
            /// </summary>
            public override IEnumerable<Node> GetAll() => _names.Select(n => new LocalNode(Guid.NewGuid(), n));
        }

        [Fact]
        public void Event_settings_sync_writes_the_settings_on_every_node_but_the_excepted_one()
        {
            string central = CreateNode(), branch = CreateNode();
            foreach (var node in new[] { central, branch })
                Installation.Scalar($"INSERT INTO \"Calvanex.{node}\".additionalevent (Name, Type, JsonSettings) VALUES ('Briefing', 0, 'old')");

            // The central node is passed as the excepted one, while the node list holds both
            // nodes.
            new SyncAdditionalEventJsonSettingsByNameCalvanexJob(central,
                new[] { new PreparationAdditionalEvent { Name = "Briefing", JsonSettings = "new" } }, new Nodes(central, branch)).Execute();

            Assert.Equal("new", Installation.Scalar($"SELECT jsonsettings FROM \"Calvanex.{branch}\".additionalevent"));
            // The excepted node keeps its old settings, even though it is in the node list.
            Assert.Equal("old", Installation.Scalar($"SELECT jsonsettings FROM \"Calvanex.{central}\".additionalevent"));
        }
    }
}
