/*
 * Imports excerpts found under a directory path, for a single node or without one, returning an
 * array of catalogue update results.
 */
using System;
using Calvanex.Domain.Catalogue.Catalogue;

namespace Calvanex.Domain.Catalogue.Normatives
{
    public interface IMassExcerptImporter
    {
        CatalogueUpdateResult[] ImportFromDirectoryForSingleNode(string path, Guid nodeId);
        CatalogueUpdateResult[] ImportFromDirectory(string path);
    }
}
