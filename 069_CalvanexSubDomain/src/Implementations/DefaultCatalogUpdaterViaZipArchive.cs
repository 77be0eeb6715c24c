/*
 * Takes catalog.json from a queue item's input directory and copies it into the catalog directory
 * under a new GUID name. It stores that name on the item and returns one update-catalog event.
 * Without catalog.json it returns no events and leaves the item unchanged.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Calvanex.Sub.Domain.Entities;
using Calvanex.Sub.Domain.ValueObjects;

namespace Calvanex.Sub.Domain.Implementations
{
    public class DefaultCatalogUpdaterViaZipArchive : ICatalogUpdaterViaZipArchive
    {
        private readonly ISubConfiguration _configuration;

        public DefaultCatalogUpdaterViaZipArchive(ISubConfiguration configuration)
        {
            _configuration = configuration;
        }

        public async Task<Event[]> UpdateAsync(CoursesUpdateQueueItem coursesUpdateQueueItem, CancellationToken cancellationToken)
        {
            var catalogFilePath = Path.Combine(coursesUpdateQueueItem.FetchInDirectoryPath(), "catalog.json");
            if (!File.Exists(catalogFilePath)) return Array.Empty<Event>();
            
            await using var reader = File.OpenRead(catalogFilePath);

            // DefaultCcatGenerator later reads this name from the item to find the catalog to
            // merge.
            coursesUpdateQueueItem.CatalogFileName = $"catalog-{Guid.NewGuid()}.json";
            var newCatalogFilePath = Path.Combine(_configuration.CatalogDirPath, coursesUpdateQueueItem.CatalogFileName);
            await using var writer = File.OpenWrite(newCatalogFilePath);

            await reader.CopyToAsync(writer, cancellationToken);
            
            return new[] { Event.MakeUpdateCatalogEvent(newCatalogFilePath) };
        }
    }
}
