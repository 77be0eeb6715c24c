/*
 * Builds the users part of the catalogue database on the shared Database fixture for a newly
 * registered node. It then reads the default accounts back through OrmLiteUserRepository to check
 * passwords, roles, access level, node membership and permissions. The initializer is called in
 * sequence: schema, default access level, then the default users for the node. The accounts read
 * back carry access level 1 and that node. The last step blocks a loaded user in memory and checks
 * that its permission is gone.
 */
using System;
using System.Linq;
using Calvanex.Domain.Catalogue.OrmLite.Repositories;
using Calvanex.Domain.Catalogue.OrmLite.Security;
using Calvanex.Domain.Catalogue.Security;
using Calvanex.Domain.Common;
using Calvanex.Domain.Common.Nodes;
using JALNOTIX.Core;
using Xunit;
using Permissions = Calvanex.Domain.Catalogue.Security.Permissions;

namespace Calvanex.Catalogue.Tests
{
    /// <summary>
    /// The users part of the catalogue database, wired as the module's schema initialization wires
    /// it: the users schema initializer over the catalogue tables, the default access level, the
    /// default accounts with the built-in roles, read back through the user repository.
    /// </summary>
    public class UserTests : IClassFixture<Database>
    {
        private readonly Database _db;

        public UserTests(Database db)
        {
            _db = db;
        }

        [Fact]
        public void DefaultAccounts_AreCreatedWithTheirRolesAndCanSignIn()
        {
            var factory = _db.Create();
            var nodes = new OrmLiteNodeRepository(factory);
            var node = new LocalNode(Guid.NewGuid(), "users" + Guid.NewGuid().ToString("N").Substring(0, 8));
            nodes.Add(node);
            var roles = new IntegratedRolesProvider();
            var accessLevels = new OrmLiteAccessLevelRepository(factory);
            // The roles provider and the access level repository are shared by the initializer and
            // the user repository, so both work from the same roles and levels.
            var initializer = new OrmLiteUsersSchemaInitializer(new DefaultUserFactory(), roles, accessLevels);
            var users = new OrmLiteUserRepository(new NodeData(node.Id, node.Name, "label"), factory, nodes, roles, accessLevels);

            initializer.CreateSchema(_db, false);
            initializer.CreateDefaultAccessLevel(accessLevels);
            initializer.FillDefaultData(users, node);

            // The login is asked for as "ADMIN", yet the stored login lists as "admin" below, so
            // the lookup does not depend on case.
            var admin = users.GetByLogin("ADMIN", true);
            Assert.True(admin.PasswordEquals("123"));
            Assert.False(admin.PasswordEquals("1234"));
            Assert.True(admin.IsInRole("Admin"));
            Assert.Equal(1, admin.AccessLevel.Id);
            // The admin account belongs to exactly the node created here, and to no other node in
            // the shared database.
            Assert.Equal(new[] { node.Id }, admin.Nodes.Select(n => n.Id));

            // The meta roles carry the permissions of their parts.
            Assert.True(admin.HasPermission(Permissions.Admin.Backup.CreateAndRestore));
            Assert.True(admin.HasPermission(Permissions.Registration.Employees));
            // Admin lacks the cluster administration permission, which only the sys account is
            // checked to hold.
            Assert.False(admin.HasPermission(Permissions.LocalCluster.Nodes.AdminCluster));
            var teacher = users.GetByLogin("teacher", true);
            Assert.True(teacher.HasPermission(Permissions.KnowledgeControl.Courses.ReadProtocol));
            Assert.False(teacher.HasPermission(Permissions.Admin.Backup.CreateAndRestore));
            var sys = users.GetByLogin("sys", false);
            Assert.True(sys.IsGlobal);
            // HasPermission is given two permissions at once here, and sys passes with both.
            Assert.True(sys.HasPermission(Permissions.LocalCluster.Nodes.AdminCluster, Permissions.Admin.Users.AdminAllNodesUsers));

            // GetLocal lists all three default accounts, sys included, while GetCrossNode lists
            // sys alone.
            Assert.Equal(new[] { "admin", "sys", "teacher" }, users.GetLocal().Select(u => u.Login).OrderBy(l => l));
            Assert.Equal(new[] { "sys" }, users.GetCrossNode().Select(u => u.Login));

            // A blocked user has no permission.
            admin.IsBlocked = true;
            // The block is set only on the object already loaded, with nothing saved, and
            // HasPermission already answers false.
            Assert.False(admin.HasPermission(Permissions.Registration.Employees));
        }
    }
}
