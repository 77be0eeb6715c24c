/*
 * Key that the loaders store for a loaded object: its id, version and package hash. Equality needs
 * the base's equality plus equal hashes, and a null hash hashes like an empty string.
 */
using System;
namespace Calvanex.Courses
{
	public class LoaderCacheEntry : UniqueObject, IHashedUnique
	{
		public LoaderCacheEntry(IUnique unique, string hash) : base(unique.Id, unique.Version)
		{
			Hash = hash;
		}

		public string Hash { get; private set; }

		public override bool Equals(object obj)
		{
			LoaderCacheEntry other = obj as LoaderCacheEntry;
			if (other == null)
				return false;
			return base.Equals(obj) && String.Equals(Hash, other.Hash);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode() ^ (Hash ?? "").GetHashCode();
		}
	}
}
