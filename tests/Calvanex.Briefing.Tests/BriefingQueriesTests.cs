/*
 * Part of BriefingStoreTests and reuses its CreateSchema, so each test gets a fresh schema for its
 * own node. One helper saves a worker whose primary profession carries a briefing, and the tests
 * read that worker back through the briefing matrix view and through the profession-reference
 * repository filtered by subdivision and worker. BriefingContentTests works without a database. It
 * packs a zip the way a forward-only writer does and checks that the store unpacks it into the
 * briefings folder under the briefing's id. It also checks that an inline image not written in
 * Base64 is left as it is in question text.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Calvanex.Briefing.Domain;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.Repositories;
using Calvanex.Core;
using ICSharpCode.SharpZipLib.Zip;
using JALNOTIX.Core.Data.NHibernate;
using Xunit;
using BriefingEntity = Calvanex.Briefing.Domain.Entities.Briefing;

namespace Calvanex.Briefing.Tests
{
    /// <summary>
    /// The module's own SQL read back from its schema: the briefing matrix view and the profession
    /// references filtered by subdivision and worker.
    /// </summary>
    public partial class BriefingStoreTests
    {
        /// <summary>
        /// Saves each referenced entity before the one that refers to it: the subdivision before
        /// the worker, and the briefing before the profession that lists it. The primary profession
        /// reference is saved last, tying the worker to the profession.
        /// </summary>
        private static Worker SaveWorkerOfABriefingsProfession(BriefingModuleDatabaseContext database)
        {
            var repositories = database.RepositoryFactory;
            var worker = new Worker { Name = "Sidorov", SecondName = "Petr", Subdivision = new Subdivision { Name = "Workshop" } };
            using (var uow = database.UnitOfWorkFactory.CreateWrite())
            {
                var profession = new Profession { Name = "Welder" };
                var briefing = new BriefingEntity { Name = "Welding briefing" };
                profession.Briefings.Add(briefing);
                repositories.CreateFor<Subdivision, int>().Save(worker.Subdivision);
                repositories.CreateFor<BriefingEntity, int>().Save(briefing);
                repositories.CreateFor<Profession, int>().Save(profession);
                repositories.CreateFor<Worker, int>().Save(worker);
                repositories.CreateFor<ProfessionReference, int>().Save(new ProfessionReference { Worker = worker, Profession = profession, IsPrimary = true });
                uow.Commit();
            }
            // Releases the write session so the queries in the tests run on a new session.
            database.GetSessionManager().Release();
            return worker;
        }

        [Fact]
        public void BriefingMatrix_ListsAnActiveWorkerWithTheBriefingsProfession()
        {
            var database = CreateSchema();
            var worker = SaveWorkerOfABriefingsProfession(database);

            // The COUNT is cast to int so the scalar compares equal to the int 1 rather than
            // coming back as a bigint.
            var rows = new NativeDbConnectionBasedOnExternalSessionManager(database.GetSessionManager())
                .UniqueResult("SELECT COUNT(*)::int FROM view_BriefingMatrix WHERE WorkerId = " + worker.Id);

            Assert.Equal(1, rows);
        }

        [Fact]
        public void ProfessionReferences_FilteredBySubdivisionAndWorker_AreRead()
        {
            var database = CreateSchema();
            var worker = SaveWorkerOfABriefingsProfession(database);

            // Both filter arrays hold the one saved id each, so exactly the saved reference should
            // match.
            var references = new DisconnectedProfessionReferenceWithProfessionRepository(new NativeDbConnectionBasedOnExternalSessionManager(database.GetSessionManager()))
                .GetAll(new ProfessionReferenceFilter { SubdivisionIds = new[] { worker.Subdivision.Id }, WorkerIds = new[] { worker.Id } });

            Assert.Equal("Welder", references.Single().Profession.Name);
        }
    }

    public class BriefingContentTests
    {
        /// <summary>
        /// Reports itself as unseekable, so ZipOutputStream cannot go back and patch sizes into
        /// each local header. It writes them after the entry's data instead, which is the "no sizes
        /// ahead" case.
        /// </summary>
        private sealed class ForwardOnlyStream : MemoryStream
        {
            public override bool CanSeek => false;
        }

        /// <summary>
        /// Feeds the prepared archive bytes to the store through GetStreamingContent, with no
        /// database behind the briefing.
        /// </summary>
        private sealed class BriefingWithArchive : BriefingEntity
        {
            public byte[] Archive { get; set; }

            public override Stream GetStreamingContent() => new MemoryStream(Archive);
        }

        [Fact]
        public void StreamingContent_WhoseEntriesHaveNoFolderEntriesAndNoSizesAhead_IsUnpackedWhole()
        {
            Installation.Ensure();
            var archive = new ForwardOnlyStream();
            // Keeps the archive open when the zip stream is disposed. Disposing writes the central
            // directory, and ToArray is called afterwards. Only the file entry is put, with no
            // "pages/" folder entry.
            using (var zip = new ZipOutputStream(archive) { IsStreamOwner = false })
            {
                zip.PutNextEntry(new ZipEntry("pages/intro.html"));
                var page = Encoding.UTF8.GetBytes("<p>Keep the exits clear.</p>");
                zip.Write(page, 0, page.Length);
            }
            // A random id of at least 100000 names the unpack folder, keeping runs apart in the
            // shared briefings folder.
            var briefing = new BriefingWithArchive { Id = new Random().Next(100000, int.MaxValue), Name = "Streaming briefing", Archive = archive.ToArray() };

            new DefaultBriefingWithStreamingContentStore().Store(briefing);

            // The page must appear under the id folder with its folder created from the entry path
            // alone.
            Assert.Equal("<p>Keep the exits clear.</p>",
                File.ReadAllText(Path.Combine(CalvanexPaths.Default.NginxBriefings, briefing.Id.ToString(), "pages", "intro.html")));
        }

        [Fact]
        public void QuestionText_WithAnInlineImageNotInBase64_IsLeftAsItIs()
        {
            // The SVG is percent-encoded, not Base64, so the image cache has nothing to replace.
            const string text = "<p>Sign: <img src=\"data:image/svg+xml,%3Csvg%3E%3C/svg%3E\"></p>";

            // The factory is built with null, so the text must come back unchanged without any
            // cache being used.
            Assert.Equal(text, new BriefingImageCacheFactory(null).GetTextWithImagesReplacedFromCache(text));
        }
    }
}
