/*
 * Common base for package catalogue nodes; protobuf serializes directories and files through it,
 * tagging the subtypes 100 and 200.
 */
using System;
using ProtoBuf;

namespace Calvanex.Courses.Package
{
    [ProtoContract]
    [ProtoInclude(100, typeof(PackageDirectory))]
    [ProtoInclude(200, typeof(PackageFile))]
    public abstract class PackageMember
    {
        [ProtoMember(1)]
        public virtual string Name { get; protected set; }
        /// <summary>
        /// Stored as a reference, so a parent shared by many children is serialized once and
        /// restored as one instance.
        /// </summary>
        [ProtoMember(2, AsReference = true)]
        public PackageDirectory ParentDirectory { get; protected set; }

        public override string ToString()
        {
            return Name;
        }

        public abstract string Path { get; }

        public abstract PackageMemberType Type { get; }
    }
}
