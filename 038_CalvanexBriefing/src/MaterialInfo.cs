/*
 * Protobuf-serializable description of a material: identifier, timestamp, checksum, name, a
 * parameter dictionary and a file extension, tagged with field numbers 1 to 6.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Calvanex.Briefing
{
    [ProtoContract]
    public class MaterialInfo
    {
        /// <summary>
        /// This constructor is private, so outside code must supply the four values. It still gives
        /// Params an empty dictionary, and the public constructor chains to it.
        /// </summary>
        MaterialInfo()
        {
            Params = new Dictionary<string, string>();
        }

        public MaterialInfo(Guid id, DateTime timestamp, string checksum, string name)
            : 
            this()
        {
            Id = id;
            Timestamp = timestamp;
            Checksum = checksum;
            Name = name;
        }

        /// <summary>
        /// The ProtoMember numbers are the wire tags, so changing or reusing them breaks reading of
        /// data serialized earlier.
        /// </summary>
        [ProtoMember(1)]
        public virtual Guid Id { get; protected set; }

        [ProtoMember(2)]
        public virtual DateTime Timestamp { get; protected set; }

        [ProtoMember(3)]
        public virtual string Checksum { get; protected set; }

        [ProtoMember(4)]
        public virtual string Name { get; protected set; }


        [ProtoMember(5)]
        public virtual IDictionary<string, string> Params { get; protected set; }

        /// <summary>
        /// Расширение файла (уникальное для каждого типа документа)
        /// </summary>
        [ProtoMember(6)]
        public FileExtension FileExtension { get; set; }

    }
}
