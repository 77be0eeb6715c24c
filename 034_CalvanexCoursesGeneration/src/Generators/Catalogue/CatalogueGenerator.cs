/*
 * Merges several serialized catalogues into one. Each source stream is deserialized and its
 * branches are taken. The branches are joined in the order the streams were given and written with
 * the destination serializer. The streams are read and written here but not closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Courses.Generation.Generators.Catalogue
{
	public class CatalogueGenerator
	{
		private readonly ICatalogueSerializer _sourceFormat;
		private readonly ICatalogueSerializer _destinationFormat;

		public CatalogueGenerator(ICatalogueSerializer sourceFormat, ICatalogueSerializer destinationFormat)
		{
			if (sourceFormat == null)
				throw new ArgumentNullException("sourceFormat");
			if (destinationFormat == null)
				throw new ArgumentNullException("destinationFormat");

			_sourceFormat = sourceFormat;
			_destinationFormat = destinationFormat;
		}

		public void Generate(IEnumerable<Stream> sources, Stream destinationStream)
		{
			if (sources == null)
				throw new ArgumentNullException("sources");
			if (destinationStream == null)
				throw new ArgumentNullException("destinationStream");

			// `Deserialize` runs on several threads at once on the one source serializer.
			// `AsParallel` does not keep input order, so each stream's index is carried along.
			// After `ToArray` forces all the work to finish, sorting on that index puts the
			// branches back in the order of the sources.
			var source = sources
				.Select((e, i) => new
				{
					i,
					s = e
				})
				.AsParallel()
				.Select(e => new
				{
					i = e.i,
					bs = _sourceFormat.Deserialize(e.s).Branches
				})
				.ToArray()
				.OrderBy(e => e.i)
				.SelectMany(e => e.bs)
				.ToArray();

			_destinationFormat.Serialize(source, destinationStream);
		}
	}
}
