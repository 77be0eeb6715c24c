/*
 * Base record identified by id and version. Equals matches on both, and the hash XORs their hash
 * codes, so equal objects hash alike.
 */
using System;
using JetBrains.Annotations;
using ProtoBuf;

namespace Calvanex.Package.Contracts.Courses;

[ProtoContract]
[PublicAPI]
public class UniqueObject : IUnique
{
    protected UniqueObject()
    {
    }

    public UniqueObject(Guid id, int version)
    {
        Id = id;
        Version = version;
    }

    public UniqueObject(Guid id) : this(id, 0)
    {
    }

    [ProtoMember(1)]
    public virtual Guid Id { get; protected set; }

    [ProtoMember(2)]
    public virtual int Version { get; protected set; }

    public override bool Equals(object obj)
    {
        if (!(obj is IUnique x))
            return false;

        // Accepts any IUnique, not just UniqueObject, so this side can match another type with the
        // same id and version.
        return x.Id.Equals(Id) && x.Version.Equals(Version);
    }

    public override int GetHashCode() => Id.GetHashCode() ^ Version.GetHashCode();
}
