/*
 * Identifies a material by id and version; the hashed kind adds a hash.
 */
using System;

namespace Calvanex.Courses {
	public interface IUnique {
		Guid Id { get; }
		int Version { get; }
	}

	public interface IHashedUnique : IUnique {
		string Hash {
			get;
		}
	}
}
