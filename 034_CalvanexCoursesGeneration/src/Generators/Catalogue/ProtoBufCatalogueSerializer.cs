/*
 * Converts between catalogue branch trees and protobuf DTOs. Serialize takes catalogue type and
 * origin from the first root, checks every branch at every depth against them, and stamps a UTC
 * timestamp. Deserialize hashes the stream and reads the DTO. It rebuilds the tree with the
 * catalogue-wide type and origin on every node, returning the roots with the hash and timestamp.
 * Roots must be containers in both directions, and the virtual mapping methods let subclasses
 * change how single nodes are converted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Calvanex.Courses.Generation.Generators.Catalogue.Dto;
using Calvanex.Courses.Generation.InfoPath;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Simple;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue;

namespace Calvanex.Courses.Generation.Generators.Catalogue
{
    // The catalogue's origin (Calvanex.Courses names a package's CourseSource of its own).
    using CourseSource = Calvanex.Domain.Catalogue.CourseSource;

	public class ProtoBufCatalogueSerializer : ICatalogueSerializer
	{
		/// <summary>
		/// Container DTOs carry no type or origin of their own; both come from the catalogue-level
		/// DTO.
		/// </summary>
		protected virtual ContainerBranch MapToContainerBranch(SccContainerBranchDto container, Domain.Catalogue.MaterialType catalogueType, CourseSource origin, ContainerBranch parent)
		{
			return new SimpleContainerBranch(parent)
			{
				UniqueId = container.UniqueId,
				Name = container.Name,
				Order = container.Order,
				Origin = origin,
				CatalogueType = catalogueType
			};
		}

		/// <summary>
		/// A training material keeps Training; any other material takes the catalogue's type, so a
		/// Training item inside a Normative catalogue stays Training.
		/// </summary>
		protected virtual MaterialBranch MapToMaterialBranch(SccMaterialBranchDto material, Domain.Catalogue.MaterialType catalogueType, CourseSource origin, ContainerBranch parent)
		{
			return new SimpleMaterialBranch(null, parent)
			{
				UniqueId = material.UniqueId,
				Code = material.Code,
				Area = material.Area,
				Name = material.Name,
				Order = material.Order,
				Origin = origin,
				CatalogueType = material.MaterialType == MaterialType.Training ? MaterialType.Training : catalogueType
			};
		}

		protected virtual SccContainerBranchDto MapFromContainerBranch(ContainerBranch container)
		{
			return new SccContainerBranchDto
			{
				UniqueId = container.UniqueId,
				Name = container.Name,
				Order = container.Order,
			};
		}

		protected virtual SccMaterialBranchDto MapFromMaterialBranch(MaterialBranch material)
		{
			return new SccMaterialBranchDto
			{
				UniqueId = material.UniqueId,
				Code = material.Code,
				Area = material.Area,
				Name = material.Name,
				Order = material.Order,
				MaterialType = material.CatalogueType
			};
		}

		/// <summary>
		/// Only the top-level call, with a null parent, collects and returns the roots as an array;
		/// recursive calls attach nodes to their parent and return null.
		/// </summary>
		protected virtual ContainerBranch[] MapBranches(IEnumerable<SccBranchBaseDto> branches, MaterialType catalogueType, CourseSource origin, ContainerBranch parent)
		{
			LinkedList<ContainerBranch> list = parent == null ? new LinkedList<ContainerBranch>() : null;
			foreach (var b in branches)
			{
				var cb = b as SccContainerBranchDto;
				if (cb != null)
				{
					var nb = MapToContainerBranch(cb, catalogueType, origin, parent);
					if (parent == null)
					{
						list.AddLast(nb);
					}
					else
					{
						parent.SubNodes.Add(nb);
					}
					MapBranches(cb.SubNodes, catalogueType, origin, nb);
				}
				// A DTO that is neither a container nor a material matches neither cast and is
				// skipped without error.
				var mb = b as SccMaterialBranchDto;
				if (mb != null)
				{
					if (parent == null)
					{
						// A material with no parent is at root level, which this format forbids.
						throw new InvalidOperationException("Invalid format. Root nodes must be ContainerBranch");
					}
					var nb = MapToMaterialBranch(mb, catalogueType, origin, parent);
					parent.SubNodes.Add(nb);
				}

			}
			return list == null ? null : list.ToArray();
		}

		protected virtual void MapCatalogueDto(SccCatalogueDto dto, IEnumerable<BranchBase> branches, SccContainerBranchDto parent)
		{
			foreach (var branch in branches)
			{
				// The check runs for every branch, nested ones included, so one mismatched leaf
				// fails the whole Serialize call.
				if (!MaterialTypeHelper.IsSameCatalogueTypes(dto.CatalogueType, branch.CatalogueType) || branch.Origin != dto.Origin)
				{
					throw new InvalidOperationException("Invalid format. Both CatalogueType and Origin of all branches should correspond");
				}
				var cb = branch as ContainerBranch;
				if (cb != null)
				{
					var nb = MapFromContainerBranch(cb);
					if (parent == null)
					{
						dto.Branches.AddLast(nb);
					}
					else
					{
						parent.SubNodes.Add(nb);
					}
					// Recursion writes into the new DTO's SubNodes, so the DTO tree mirrors the
					// source tree's shape.
					MapCatalogueDto(dto, cb.SubNodes, nb);
				}
				var mb = branch as MaterialBranch;
				if (mb != null)
				{
					if (parent == null)
					{
						throw new InvalidOperationException("Invalid format. Root nodes must be ContainerBranch");
					}
					var nb = MapFromMaterialBranch(mb);
					parent.SubNodes.Add(nb);
				}
			}
		}

		public void Serialize(ContainerBranch[] catalogue, Stream stream)
		{
			if (catalogue == null)
			{
				throw new ArgumentNullException("catalogue");
			}
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}
			var dto = new SccCatalogueDto
			{
				Timestamp = DateTime.UtcNow
			};
			// An empty catalogue still serializes, with only the timestamp and default type and
			// origin.
			if (catalogue.Length > 0)
			{
				dto.Origin = catalogue[0].Origin;
				dto.CatalogueType = catalogue[0].CatalogueType;
				MapCatalogueDto(dto, catalogue, null);
			}
			ProtoBuf.Serializer.Serialize(stream, dto);
		}

		public Domain.Catalogue.Entities.Catalogue Deserialize(Stream stream)
		{
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}
			// The stream may be replaced by a seekable one; the returned flag says whether this
			// method must dispose it in the finally block.
			bool shouldDispose = StreamUtils.EnsureCanSeek(ref stream);
			try
			{
				stream.Seek(0, SeekOrigin.Begin);
				// The hash is taken before parsing and stored in the resulting SimpleCatalogue.
				var hash = ChecksumComputer.ComputeBase64EncodedHash(stream);
				var dto = ProtoBuf.Serializer.Deserialize<SccCatalogueDto>(stream);
				ContainerBranch[] branches = MapBranches(dto.Branches, dto.CatalogueType, dto.Origin, null);

				return new SimpleCatalogue(hash, dto.Timestamp, branches);
			}
			finally
			{
				if (shouldDispose)
				{
					stream.Dispose();
				}
			}
		}
	}
}
