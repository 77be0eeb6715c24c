/*
 * Turns a serialized catalogue stream into a flat list of exam areas. The injected serializer
 * parses the stream, then CatalogueTreeWalker visits each leaf material branch in tree order. Each
 * branch becomes one entry, with the branch's Area as Code and its Name as Name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Pseudo;

namespace Calvanex.Domain.Catalogue.Catalogue
{
    public class CatalogueExamAreasListDeserializer : IExamAreasListDeserializer
    {
        private ICatalogueSerializer _catalogueSerializer;

        public CatalogueExamAreasListDeserializer(ICatalogueSerializer catalogueSerializer)
        {
            if (catalogueSerializer == null)
                throw new ArgumentNullException("catalogueSerializer");

            _catalogueSerializer = catalogueSerializer;
        }

        /// <summary>
        /// Branches whose Area is null, empty or whitespace throw, naming the branch. The exception
        /// aborts Deserialize midway, so no partial list is returned.
        /// </summary>
        protected virtual ExamAreaEntry ExamAreaEntry(MaterialBranch branch)
        {
            if(string.IsNullOrWhiteSpace(branch.Area))
                throw new InvalidOperationException(string.Format("Area is not specified ({0})", branch.Name));

            return new ExamAreaEntry()
                {
                    Code = branch.Area,
                    Name = branch.Name
                };
        }

        public IList<ExamAreaEntry> Deserialize(Stream stream)
        {
            var result = new List<ExamAreaEntry>();

            var catalogue = _catalogueSerializer.Deserialize(stream);
            CatalogueTreeWalker.ForEachMaterialBranch(catalogue, b => result.Add(ExamAreaEntry(b)));
            
            return result;
        }
    }
}
