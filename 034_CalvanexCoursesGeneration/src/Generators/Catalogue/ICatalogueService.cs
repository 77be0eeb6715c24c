/*
 * Obsolete contract for building a catalogue. Its one Create call takes output and input locations
 * as strings, a material type and storage details. The Obsolete attribute makes every use draw a
 * warning at build time.
 */
using Calvanex.Courses;
using Calvanex.Courses.Generation.Storage;
using Calvanex.Courses.Generation.Storage.FileSystem;
using Calvanex.Courses.Security;
using Calvanex.Domain.Catalogue;
using MySql.Data.MySqlClient;
using Calvanex.Domain.Catalogue.Entities;
using ServiceStack.OrmLite;
using ContainerBranch = Calvanex.Domain.Catalogue.Entities.ContainerBranch;
using MaterialBranch = Calvanex.Domain.Catalogue.Entities.MaterialBranch;
using MaterialType = Calvanex.Domain.Catalogue.MaterialType;

namespace Calvanex.Courses.Generation.Generators.Catalogue
{
    [System.Obsolete]
    public interface ICatalogueService
    {
        void Create(string output, string input, MaterialType type, StorageInfo storageInfo);
    }
}
