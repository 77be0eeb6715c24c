/*
 * Writes a small catalogue tree with ProtoBufCatalogueSerializer into a memory stream and reads it
 * back from the bytes. MakeCatalogue builds one container branch holding a course and a training
 * material, and lets the test choose the course's origin. The first test checks that identities,
 * origins, types, codes and area come back. The second expects the write to throw when the
 * course's origin is CreatedByUser under a Commercial root.
 */
using System;
using System.IO;
using System.Linq;
using Calvanex.Courses.Generation.Generators.Catalogue;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Simple;
using Xunit;

namespace CoursesTests
{
    using CourseSource = Calvanex.Domain.Catalogue.CourseSource;

    /// <summary>
    /// The course catalogue file (.ccat) as the generator writes it and the learning-center module
    /// reads it (ProtoBufCatalogueSerializer).
    /// </summary>
    public class CatalogueSerializerTests
    {
        public CatalogueSerializerTests()
        {
            // The platform's root is fixed at its first use: the installation's, whichever class runs first.
            Installation.Ensure();
        }

        /// <summary>
        /// Orders of 20000 and 30000 let the test sort the materials back into this order after
        /// reading. Only the course carries an Area.
        /// </summary>
        private static ContainerBranch[] MakeCatalogue(CourseSource materialOrigin)
        {
            var root = new SimpleContainerBranch { UniqueId = Guid.NewGuid(), Name = "Safety", Order = 10000, Origin = CourseSource.Commercial, CatalogueType = MaterialType.Course };
            root.SubNodes.Add(new SimpleMaterialBranch(null, root) { UniqueId = Guid.NewGuid(), Code = "C-1", Name = "Fire safety", Area = "A1", Order = 20000, Origin = materialOrigin, CatalogueType = MaterialType.Course });
            root.SubNodes.Add(new SimpleMaterialBranch(null, root) { UniqueId = Guid.NewGuid(), Code = "T-1", Name = "Extinguisher drill", Order = 30000, Origin = CourseSource.Commercial, CatalogueType = MaterialType.Training });
            return new ContainerBranch[] { root };
        }

        [Fact]
        public void Catalogue_is_written_and_read_back_with_its_origin_and_types()
        {
            var catalogue = MakeCatalogue(CourseSource.Commercial);
            var serializer = new ProtoBufCatalogueSerializer();

            using (var stream = new MemoryStream())
            {
                serializer.Serialize(catalogue, stream);
                // A new stream over the written bytes starts reading at position 0, whatever
                // position the writer left the first stream at.
                var read = serializer.Deserialize(new MemoryStream(stream.ToArray()));

                // The read catalogue carries a non-empty Hash.
                Assert.False(string.IsNullOrEmpty(read.Hash));
                var root = Assert.Single(read.Branches);
                Assert.Equal(catalogue[0].UniqueId, root.UniqueId);
                Assert.Equal(CourseSource.Commercial, root.Origin);
                // The materials are sorted by Order before comparing, so the test does not depend
                // on the order in which they come back.
                var materials = root.SubNodes.OfType<MaterialBranch>().OrderBy(m => m.Order).ToList();
                Assert.Equal(new[] { "C-1", "T-1" }, materials.Select(m => m.Code).ToArray());
                Assert.All(materials, m => Assert.Equal(CourseSource.Commercial, m.Origin));
                Assert.Equal(new[] { MaterialType.Course, MaterialType.Training }, materials.Select(m => m.CatalogueType).ToArray());
                Assert.Equal("A1", materials[0].Area);
            }
        }

        [Fact]
        public void Catalogue_with_branches_of_another_origin_is_refused()
        {
            var serializer = new ProtoBufCatalogueSerializer();

            // A CreatedByUser course under a Commercial root makes Serialize throw
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() =>
                serializer.Serialize(MakeCatalogue(CourseSource.CreatedByUser), new MemoryStream()));
        }
    }
}
