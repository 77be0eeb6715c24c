/*
 * Exercises the catalogue's OrmLite repositories against a database shared through the class
 * fixture. It covers nodes, the per-node professions directory and material categories, security
 * events, tags, per-node JSON settings storage and SMTP settings. Each repository gets its own
 * connection factory from the fixture. Test data is kept apart by random name suffixes or fresh
 * nodes, so rows left by other tests in the shared tables do not disturb the counts. Nodes and
 * professions are deleted by marking their rows, which stay in the tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Catalogue.OrmLite.GlobalStorage;
using Calvanex.Domain.Catalogue.OrmLite.Repositories;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Entities.Filters;
using Calvanex.Domain.Common;
using SmtpSettings = Calvanex.Domain.Catalogue.Entities.SmtpSettings;
using Calvanex.Domain.Common.Nodes;
using JALNOTIX.Core;
using Xunit;
using Profession = Calvanex.Domain.Catalogue.Entities.Profession;
using Tag = Calvanex.Domain.Catalogue.OrmLite.Schema.Tag;
using UserMaterialCategory = Calvanex.Domain.Catalogue.Entities.UserMaterialCategory;
using SecurityEvent = Calvanex.Domain.Catalogue.Entities.SecurityEvent;

namespace Calvanex.Catalogue.Tests
{
    /// <summary>
    /// The catalogue's OrmLite repositories (006) on tables made by the catalogue's schema
    /// initializer: nodes, the professions directory and tags, through the repositories' own
    /// methods, each on a connection factory the way the program creates them.
    /// </summary>
    public class CatalogueRepositoryTests : IClassFixture<Database>
    {
        private readonly Database _db;
        private readonly OrmLiteNodeRepository _nodes;

        public CatalogueRepositoryTests(Database db)
        {
            _db = db;
            // Shared node repository, also used to make the nodes that scope professions,
            // categories and stored settings.
            _nodes = new OrmLiteNodeRepository(db.Create());
        }

        private static string Unique(string prefix)
        {
            // Appends eight hex characters of a new GUID, so names stay distinct across tests and
            // runs in the shared tables.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        private NodeData AddNode()
        {
            // Adds a local node with a unique name and returns the id and name that the per-node
            // repositories take.
            var node = new LocalNode(Guid.NewGuid(), Unique("node")) { Port = 9100, Quota = 5 };
            _nodes.Add(node);
            return new NodeData(node.Id, node.Name, "label");
        }

        [Fact]
        public void Nodes_AreAddedFoundUpdatedAndDeleted()
        {
            var changes = new List<NodeChanges>();
            // Collects each NodeChanged event so the last assertion can check their kinds and
            // order.
            _nodes.NodeChanged += (s, e) => changes.Add(e.ChangesDone);
            var node = new LocalNode(Guid.NewGuid(), Unique("Node")) { Port = 9101, Quota = 7, DistributionLabel = "first" };

            _nodes.Add(node);

            // The name is looked up in capitals and still found, so name lookup ignores case.
            var byName = (LocalNode)_nodes.GetByName(node.Name.ToUpperInvariant());
            Assert.Equal(node.Id, byName.Id);
            Assert.Equal(9101, byName.Port);
            Assert.Equal(7, byName.Quota);

            // Update writes the node's settings, not its name.
            node.Port = 9102;
            node.Quota = 8;
            _nodes.Update(node);
            var updated = (LocalNode)_nodes.GetById(node.Id);
            Assert.Equal(9102, updated.Port);
            Assert.Equal(8, updated.Quota);
            Assert.Equal(node.Name, updated.Name);

            var other = AddNode();
            // Both id lists are sorted before comparing, so the check does not depend on the order
            // GetMany returns.
            Assert.Equal(new[] { node.Id, other.Id }.OrderBy(i => i), _nodes.GetMany(node.Id, other.Id).Select(n => n.Id).OrderBy(i => i));

            // Deleting keeps the row, marked deleted: the node is no longer found, its name is free.
            _nodes.DeleteByName(node.Name);
            Assert.Null(_nodes.GetById(node.Id));
            Assert.DoesNotContain(_nodes.GetAll(), n => n.Id == node.Id);
            // The raw count query reads the nodes table directly, bypassing the repository's
            // filtering.
            Assert.Equal(1L, Convert.ToInt64(_db.Scalar("SELECT count(*) FROM nodes WHERE id = '" + node.Id + "' AND isdeleted")));
            _nodes.Add(new LocalNode(Guid.NewGuid(), node.Name));

            // Five events in order: the add, the update, the second node's add, the delete
            // reported as an exclusion, and the re-add under the freed name.
            Assert.Equal(new[] { NodeChanges.NodeIncluded, NodeChanges.NodeUpdated, NodeChanges.NodeIncluded, NodeChanges.NodeExcluded, NodeChanges.NodeIncluded }, changes.ToArray());
        }

        [Fact]
        public void Nodes_ASecondNodeOfTheSameName_IsRefused()
        {
            var name = Unique("node");
            _nodes.Add(new LocalNode(Guid.NewGuid(), name));
            var second = new LocalNode(Guid.NewGuid(), name);

            // The second add with a taken name throws and leaves no row for its id.
            Assert.Throws<InvalidOperationException>(() => _nodes.Add(second));
            Assert.Null(_nodes.GetById(second.Id));
        }

        [Fact]
        public void Directory_AddsLooksUpPagesRenamesAndDeletes()
        {
            var node = AddNode();
            var professions = new OrmLiteProfessionRepository(_db.Create(), node);

            var welderId = professions.Add(new Profession { Name = "Welder" });
            var fitterId = professions.Add(new Profession { Name = "fitter" });
            professions.Add(new Profession { Name = "Crane operator" });

            Assert.Equal("Welder", professions.GetById(welderId).Name);
            Assert.True(professions.GetById(welderId).IsActive);
            // GetOrCreate returns the existing row for a known name instead of adding one.
            Assert.Equal(welderId, professions.GetOrCreate("Welder").Id);
            // Lookup matches part of a name, here "er". The test filters out fitter before
            // comparing, which leaves Crane operator and Welder in name order.
            Assert.Equal(new[] { "Crane operator", "Welder" }, professions.Lookup("er").Select(p => p.Name).Where(n => n != "fitter").OrderBy(n => n));

            // The page query: active rows of the node, sorted without regard to case, limited.
            var page = professions.GetSortedPage(2, 1, "Name", true);
            Assert.Equal(new[] { "Welder", "fitter" }, page.Entities.Select(p => p.Name));
            Assert.Equal(3, page.TotalCount);
            // Page 2 holds the third row, and the sort column is also accepted in lower case.
            Assert.Equal(new[] { "Crane operator" }, professions.GetSortedPage(2, 2, "name", true).Entities.Select(p => p.Name));

            // Rename writes the name only.
            professions.Rename(fitterId, "Pipe fitter");
            var renamed = professions.GetById(fitterId);
            Assert.Equal("Pipe fitter", renamed.Name);
            Assert.True(renamed.IsActive);

            // Deleting only deactivates; asking for the name again brings the same row back.
            professions.DeleteById(welderId);
            Assert.False(professions.GetById(welderId).IsActive);
            Assert.Equal(2, professions.GetAllActiveCount());
            // The active count goes from 3 to 2 on the delete and back to 3 once GetOrCreate
            // returns the row with welderId.
            Assert.Equal(welderId, professions.GetOrCreate("Welder").Id);
            Assert.Equal(3, professions.GetAllActiveCount());

            // Another node's directory does not see these rows.
            Assert.Empty(new OrmLiteProfessionRepository(_db.Create(), AddNode()).GetAll());
        }

        [Fact]
        public void Directory_RenameToATakenName_IsRefused_AndAnUncommittedRenameIsRolledBack()
        {
            var node = AddNode();
            var professions = new OrmLiteProfessionRepository(_db.Create(), node);
            var professionAId = professions.Add(new Profession { Name = "A" });
            professions.Add(new Profession { Name = "B" });

            // A rename to a name the node already has throws and leaves the original name in
            // place.
            Assert.Throws<InvalidOperationException>(() => professions.Rename(professionAId, "B"));
            Assert.Equal("A", professions.GetById(professionAId).Name);

            // The caller's transaction holds the rename until it commits.
            using (var connection = _db.Create().OpenDbConnection())
            using (connection.BeginTransaction())
            {
                // The transaction is disposed without a commit, so the rename made on the caller's
                // connection is rolled back.
                professions.Rename(connection, professionAId, "C");
            }
            Assert.Equal("A", professions.GetById(professionAId).Name);

            using (var connection = _db.Create().OpenDbConnection())
            using (var transaction = connection.BeginTransaction())
            {
                professions.Rename(connection, professionAId, "C");
                transaction.Commit();
            }
            Assert.Equal("C", professions.GetById(professionAId).Name);
        }

        [Fact]
        public void Directory_PagesSortOnlyByIdOrName()
        {
            var professions = new OrmLiteProfessionRepository(_db.Create(), AddNode());

            // A sort column other than the id or name, here one carrying extra SQL, is refused
            // with ArgumentException.
            Assert.Throws<ArgumentException>(() => professions.GetSortedPage(10, 1, "Name; DROP TABLE Professions", false));
        }

        [Fact]
        public void Directory_PageTotals_CountOnlyActiveEntries_AndARevivedEntryIsActive()
        {
            var node = AddNode();
            var professions = new OrmLiteProfessionRepository(_db.Create(), node);
            var welderId = professions.Add(new Profession { Name = "Welder" });
            professions.Add(new Profession { Name = "Fitter" });
            var categories = new OrmLiteUserMaterialCategoryRepository(_db.Create(), node, new CustomIconsStore());
            var safetyId = categories.GetOrCreate("Safety").Id;
            categories.GetOrCreate("Electrics");

            professions.DeleteById(welderId);
            categories.DeleteById(safetyId);

            // One of two rows was deleted in each repository, so each page total is 1.
            Assert.Equal(1, professions.GetSortedPage(10, 1, "Name", false).TotalCount);
            Assert.Equal(1, categories.GetSortedPage(10, 1, "Name", false).TotalCount);

            // Asking for the deleted name brings back the same row, active again, instead of
            // adding a second one.
            var welder = professions.GetOrCreate("Welder");
            Assert.Equal(welderId, welder.Id);
            Assert.True(welder.IsActive);
        }

        [Fact]
        public void Categories_DeletingACategory_MakesItsChildrenTopLevel()
        {
            var categories = new OrmLiteUserMaterialCategoryRepository(_db.Create(), AddNode(), new CustomIconsStore());
            var parentId = categories.GetOrCreate("Energy").Id;
            var childId = categories.GetOrCreate("Substations").Id;
            // Update sets the child's parent and keeps its name.
            categories.Update(new UserMaterialCategory { Id = childId, Name = "Substations", ParentId = parentId });
            Assert.Equal(parentId, categories.GetById(childId).ParentId);

            // Deleting the parent should leave the child active but clear its ParentId, making it
            // top-level.
            categories.DeleteById(parentId);

            var child = categories.GetById(childId);
            Assert.True(child.IsActive);
            Assert.Null(child.ParentId);
        }

        [Fact]
        public void SecurityEvents_AreFoundForTheWholeDay_AndByAnAddressInCapitals()
        {
            var events = new OrmLiteSecurityEventRepository(_db.Create());
            // A per-run address keeps events from other runs out of the filtered count.
            var address = "fe80::" + Guid.NewGuid().ToString("N").Substring(0, 4);
            var day = new DateTime(2024, 5, 6);
            events.Add(new SecurityEvent { TimeStamp = day, EventType = SecurityEventType.ServiceStart, IpAddress = address });
            events.Add(new SecurityEvent { TimeStamp = day.AddHours(12), EventType = SecurityEventType.ServiceStart, IpAddress = address });
            // The third event falls half a second before midnight, after the filter's 23:59:59
            // end.
            events.Add(new SecurityEvent { TimeStamp = day.AddSeconds(24 * 3600 - 0.5), EventType = SecurityEventType.ServiceStop, IpAddress = address });

            var found = events.GetAll(new SecurityEventFilter
            {
                IpAddress = address.ToUpperInvariant(),
                TimeBegin = TimeSpan.Zero,
                TimeEnd = new TimeSpan(23, 59, 59)
            });

            // All three events match. The window covers the whole day including that last half
            // second, and the address in capitals matches the stored lower-case one. Count agrees
            // with the returned entities.
            Assert.Equal(3, found.Count);
            Assert.Equal(3, found.Entities.Count());
        }

        [Fact]
        public void Tags_AreAddedUpdatedAndDeleted()
        {
            var tags = new OrmLiteTagRepository(_db.Create());
            var name = Unique("tag");

            var id = tags.Add(new Tag { Name = name });
            Assert.Equal(name, tags.GetById(id).Name);

            tags.Update(new Tag { Id = id, Name = name + "!" });
            Assert.Equal(name + "!", tags.GetById(id).Name);

            tags.DeleteById(id);
            // Once deleted, the tag is not found by id.
            Assert.Null(tags.GetById(id));
        }

        [Fact]
        public void GlobalStorage_KeepsOneSettingsDocumentPerNode_UntilTheNodeIsDeleted()
        {
            var storage = new OrmLiteJsonStorage(_db.Create());
            var first = AddNode();
            var second = AddNode();
            var updated = new DateTime(2024, 3, 4, 5, 6, 7);

            // Nothing stored yet: a fresh instance.
            Assert.Null(storage.Get<CatalogueFileInfo>(first.Id).FileName);

            // The second Set for the same node replaces the first document instead of adding
            // another.
            storage.Set(new CatalogueFileInfo { FileName = "old.json" }, first.Id);
            storage.Set(new CatalogueFileInfo { FileName = "catalog.json", LastUpdate = updated, UpdateStarted = true }, first.Id);
            storage.Set(new CatalogueFileInfo { FileName = "other.json" }, second.Id);

            var read = storage.Get<CatalogueFileInfo>(first.Id);
            Assert.Equal("catalog.json", read.FileName);
            Assert.Equal(updated, read.LastUpdate);
            Assert.True(read.UpdateStarted);
            Assert.Equal("other.json", storage.Get<CatalogueFileInfo>(second.Id).FileName);
            // Exactly one globalstorage row exists for the first node after its two Sets.
            Assert.Equal(1L, Convert.ToInt64(_db.Scalar("SELECT count(*) FROM globalstorage WHERE nodeid = '" + first.Id + "'")));

            // Deleting a node deletes its settings.
            _nodes.DeleteByName(first.Name);
            // Once its node is deleted, the first node's FileName reads back null, while the
            // second node's document is untouched.
            Assert.Null(storage.Get<CatalogueFileInfo>(first.Id).FileName);
            Assert.Equal("other.json", storage.Get<CatalogueFileInfo>(second.Id).FileName);
        }

        [Fact]
        public void SmtpSettings_AreKeptByNameAndTheCurrentOnesPerNode()
        {
            var node = AddNode();
            var other = AddNode();
            var smtp = new OrmLiteSmtpSettingsRepository(_db.Create());
            // Builds settings that differ only by name and the all-nodes flag. Upcoming is a
            // comma-separated list.
            Func<string, bool, SmtpSettings> settings = (name, forAll) => new SmtpSettings { Name = name, ServerName = "127.0.0.1", ServerPort = 2525, Upcoming = "7,1", EarlyAccessUpcoming = "3", Overdue = 2, ForAllNodes = forAll };
            var first = smtp.Add(settings(Unique("smtp"), true));
            var second = smtp.Add(settings(Unique("smtp"), true));

            // Nothing current yet: settings with no id.
            Assert.Equal(0, smtp.GetCurrent(node.Id).Id);
            // Current settings are kept per node: choosing second for one node leaves the other
            // node's current id at 0.
            smtp.SetCurrent(node.Id, smtp.GetById(second));
            Assert.Equal(second, smtp.GetCurrent(node.Id).Id);
            Assert.Equal(0, smtp.GetCurrent(other.Id).Id);
            // The Upcoming text "7,1" reads back as the integers 7 and 1, in that order.
            Assert.Equal(new[] { 7, 1 }, smtp.GetById(smtp.GetCurrent(node.Id).Id).GetUpcommingAsInts());

            // Rename changes the name only; the same id and port are found under the new name.
            smtp.Rename(first, "Main server");
            Assert.Equal(first, smtp.GetSmtpSettingsByName("Main server").Id);
            Assert.Equal(2525, smtp.GetSmtpSettingsByName("Main server").ServerPort);

            // Only one settings row stays for all nodes.
            smtp.UsSetForAllNodesFlagExcept(second);
            // Both rows started with ForAllNodes true. After the call, first is false and second
            // stays true.
            Assert.False(smtp.GetById(first).ForAllNodes);
            Assert.True(smtp.GetById(second).ForAllNodes);
        }
    }
}
