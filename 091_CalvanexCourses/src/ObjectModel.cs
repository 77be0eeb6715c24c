/*
 * Holds the identity type shared by all course parts and the course header read from a package.
 * UniqueObject treats two objects as equal when both Id and Version match, and cache keys built
 * from a GUID and a version rely on this. CourseInfo is the protobuf-serialized header with the
 * course identity, code, name, source, type, parent areas and free-form parameters.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Calvanex.Courses
{
    [ProtoContract]
    public class UniqueObject : IUnique
    {
        protected UniqueObject() { }

        public UniqueObject(Guid id, int version)
        {
            Id = id;
            Version = version;
        }

        /// <summary>
        /// Version defaults to 0.
        /// </summary>
        public UniqueObject(Guid id) : this(id, 0)
        {
        }

        [ProtoMember(1)]
        public virtual Guid Id { get; protected set; }
        [ProtoMember(2)]
        public virtual Int32 Version { get; protected set; }

        /// <summary>
        /// Accepts any IUnique, not only UniqueObject, so a key built as new UniqueObject(id,
        /// version) matches a cached object with the same Id and Version; Id g at version 3 and Id
        /// g at version 4 are not equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as IUnique;
            if (other == null) return false;
            return other.Id.Equals(Id) && other.Version.Equals(Version);
        }

        public override int GetHashCode()
        {
            // XOR of the two hashes; equal objects share Id and Version, so they get equal hashes
            // as Equals requires.
            return Id.GetHashCode() ^ Version.GetHashCode();
        }
    }

    [ProtoContract]
    public class CourseInfo
    {
        /// <summary>
        /// Parent areas are serialized through this private list as member 7; ParentAreas is a
        /// read-only view over the same list.
        /// </summary>
        [ProtoMember(7)]
        private System.Collections.Generic.IList<CourseAreaReference> _parentAreas;

        /// <summary>
        /// Params starts empty, so lookups such as the hash TryGetValue work even when a header has
        /// no parameters.
        /// </summary>
        private CourseInfo()
        {
            _parentAreas = new List<CourseAreaReference>();
            ParentAreas = new System.Collections.ObjectModel.ReadOnlyCollection<CourseAreaReference>(_parentAreas);
            Params = new Dictionary<string, string>();
        }

        public CourseInfo(Guid id, int version, DateTime timestamp, string code, string name, CourseSource source, CourseType type, CourseAreaReference[] parentAreas) : this()
        {
            Id = id;
            Version = version;
            Timestamp = timestamp;
            Source = source;
            Type = type;
            Code = code;
            Name = name;
            // parentAreas must not be null; the areas are appended to the list that ParentAreas
            // shows.
            foreach (var area in parentAreas)
                _parentAreas.Add(area);
        }

        public CourseInfo(Guid id, int version, DateTime timestamp, string code, string name, CourseSource source, CourseType type, CourseAreaReference[] parentAreas, bool? isQuestionnaire)
            : this(id, version, timestamp, code, name, source, type, parentAreas)
        {
            IsQuestionnaire = isQuestionnaire;
        }

        /// <summary>
        /// Gives code inside the assembly the writable list that ParentAreas only exposes for
        /// reading.
        /// </summary>
        internal IList<CourseAreaReference> RealParentAreas { get { return _parentAreas; } }

        [ProtoMember(1)]
        public Guid Id { get; protected set; }
        [ProtoMember(2)]
        public string Code { get; protected set; }
        [ProtoMember(3)]
        public string Name { get; protected set; }
        [ProtoMember(4)]
        public int Version { get; protected set; }
        [ProtoMember(5)]
        public CourseSource Source { get; protected set; }
        [ProtoMember(6)]
        public CourseType Type { get; protected set; }
        public IList<CourseAreaReference> ParentAreas { get; protected set; }
        [ProtoMember(8)]
        public IDictionary<string, string> Params { get; protected set; }
        [ProtoMember(9)]
        public DateTime Timestamp { get; protected internal set; }
        // A questionnaire keeps its questions in order and has no wrong answers; null when the
        // package does not say (member 10 of the package header, as the package contract has it).
        [ProtoMember(10)]
        public bool? IsQuestionnaire { get; set; }
    }

    
}
