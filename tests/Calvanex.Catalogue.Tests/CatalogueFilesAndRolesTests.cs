/*
 * Checks the built-in roles as the permission screens list them. It also round-trips the exam
 * areas file: written by the generator's serializer, read through the cached XML provider, and
 * reported unavailable once the file is gone.
 */
using System;
using System.IO;
using System.Linq;
using Calvanex.Courses.Generation.Generators.Catalogue;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Domain.Catalogue.Security;
using Xunit;

namespace Calvanex.Catalogue.Tests
{
    /// <summary>
    /// The built-in roles as the permission screens show them, and the exam areas list file as the
    /// catalogue generator writes it and the exam services read it.
    /// </summary>
    public class CatalogueFilesAndRolesTests
    {
        [Fact]
        public void BuiltInRoles_HaveTitles_AndGrantOnlyKnownPermissions()
        {
            var roles = new IntegratedRolesProvider();

            // There are 23 built-in roles. Each needs a title and at least one permission, and
            // every permission must have a display name.
            Assert.Equal(23, roles.GetAll().Count());
            foreach (var role in roles.GetAll())
            {
                Assert.False(string.IsNullOrEmpty(role.Title), role.Id);
                Assert.NotEmpty(role.Permissions);
                foreach (var permission in role.Permissions)
                    Assert.True(Permissions.DisplayName.GetDisplayName(permission) != null, role.Id + ": " + permission);
            }
            Assert.Null(roles.GetById("NoSuchRole"));
            // GetMany skips the unknown id rather than failing and returns only the known role.
            Assert.Equal(new[] { "Teacher" }, roles.GetMany("NoSuchRole", "Teacher").Select(r => r.Id));
        }

        [Fact]
        public void ExamAreasList_IsReadAsTheGeneratorWroteIt_AndIsUnavailableWithoutItsFile()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            try
            {
                using (var stream = File.Create(path))
                    new XmlExamAreasListSerializer().Serialize(new[] { new ExamAreaEntry { Code = "A.1", Name = "Fire safety" }, new ExamAreaEntry { Code = "B.2", Name = "Electrical" } }, stream);

                // The cached provider wraps the XML provider that reads the written file.
                var areas = new CachedExamAreasListProvider(new XmlExamAreasListProvider(path));
                Assert.True(areas.IsAvailable);
                // Each area prints as code, a dot, a space and the name, for example "A.1. Fire
                // safety".
                Assert.Equal(new[] { "A.1. Fire safety", "B.2. Electrical" }, areas.GetAreas().Select(a => a.ToString()));
            }
            finally
            {
                File.Delete(path);
            }

            // On the same path after deletion, a fresh provider reports itself unavailable and
            // returns no areas instead of throwing.
            var missing = new CachedExamAreasListProvider(new XmlExamAreasListProvider(path));
            Assert.False(missing.IsAvailable);
            Assert.Empty(missing.GetAreas());
        }
    }
}
