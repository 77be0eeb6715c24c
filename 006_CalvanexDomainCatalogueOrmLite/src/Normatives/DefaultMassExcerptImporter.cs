/*
 * Imports every "*.ene" file found directly in a directory into a set of nodes and returns one
 * result per file. Both public methods pass a node-producing delegate to
 * ImportFromDirectoryInternal. That method deserializes each file, hands it to the excerpt
 * importer together with the node list, and on success moves the file into the Excerpts folder
 * from CalvanexPaths. A file that fails to read or import is reported as an Error, stays where it
 * is, and the loop goes on to the next file.
 */
using System.IO;
using Calvanex.Core;
using Calvanex.Domain.Catalogue.Catalogue;
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Normatives;
using Calvanex.Domain.Common.Nodes;
using Directory = System.IO.Directory;


namespace Calvanex.Domain.Catalogue.OrmLite.Normatives
{
    public class DefaultMassExcerptImporter : IMassExcerptImporter 
    {
        public DefaultMassExcerptImporter(
            INodesRepository nodesManager, 
            INormativeExcerptImporter excerptImporter,
            INormativeExcerptSerializer excerptSerializer)
        {
            if (nodesManager == null)
            {
                throw new ArgumentNullException("nodesManager");
            }

            if (excerptImporter == null)
            {
                throw new ArgumentNullException("excerptImporter");
            }

            if (excerptSerializer == null)
            {
                throw new ArgumentNullException("excerptSerializer");
            }

            _nodesManager = nodesManager;
            _excerptImporter = excerptImporter;
            _excerptSerializer = excerptSerializer;
        }

        /// <summary>
        /// The node delegate runs only after a directory with at least one matching file is found.
        /// Its output is materialized once, so every file is imported into the same node list.
        /// </summary>
        private CatalogueUpdateResult[] ImportFromDirectoryInternal(string path, Func<IEnumerable<Node>> getNodes)
        {
            if (!Directory.Exists(path))
            {
                // A missing directory, like a directory with no matching files, gives an empty
                // array rather than an error.
                return new CatalogueUpdateResult[0];
            }

            var files = Directory.GetFiles(path, "*.ene", SearchOption.TopDirectoryOnly);
            if (files.Length == 0)
            {
                return new CatalogueUpdateResult[0];
            }

            var nodes = getNodes().ToList();
            var result = new LinkedList<CatalogueUpdateResult>();
            foreach (var file in files)
            {
                ITestFromNormatives test;
                try
                {
                    using (var fs = File.OpenRead(file))
                    {
                        test = _excerptSerializer.DeserializeFromStream(fs);
                    }
                    // A null copy postfix format leaves the choice of suffix format to the
                    // importer.
                    _excerptImporter.Import(test, null, nodes);
                }
                catch (Exception ex)
                {
                    // The catch covers both deserialization and import, and the exception message
                    // becomes the result text.
                    result.AddLast(new CatalogueUpdateResult(file, CatalogueUpdateItemState.Error, ex.Message));
                    continue;
                }

                // The target folder is created only after a file has been imported successfully.
                if (!Directory.Exists(CalvanexPaths.Default.Excerpts))
                {
                    Directory.CreateDirectory(CalvanexPaths.Default.Excerpts);
                }

                var newFilePath = Path.Combine(CalvanexPaths.Default.Excerpts, Path.GetFileName(file));
                // The move is skipped when the file already lies in the Excerpts folder. A
                // same-named file already there is deleted first, because File.Move throws if the
                // destination exists.
                if (!file.Equals(newFilePath))
                {
                    if (File.Exists(newFilePath))
                    {
                        File.Delete(newFilePath);
                    }

                    File.Move(file, newFilePath);
                }

                // The result keeps the file's original path, not its new location.
                result.AddLast(new CatalogueUpdateResult(file, CatalogueUpdateItemState.Success, String.Empty));
            }
            return result.ToArray();
        }

        public CatalogueUpdateResult[] ImportFromDirectoryForSingleNode(string path, Guid nodeId)
        {
            // The single node is wrapped in a one-element array so it follows the same path as the
            // multi-node import.
            return ImportFromDirectoryInternal(path, () => new[] {_nodesManager.GetById(nodeId)});
        }

        public CatalogueUpdateResult[] ImportFromDirectory(string path)
        {
            // Only nodes that are LocalNode or DefaultNode instances receive the import.
            return ImportFromDirectoryInternal(path, () => _nodesManager.GetAll().Where(n => (n is LocalNode || n is DefaultNode)));
        } 

        private INodesRepository _nodesManager;
        private INormativeExcerptImporter _excerptImporter;
        private INormativeExcerptSerializer _excerptSerializer;
    }
}
