/*
 * Protobuf description of a training: id, timestamp, checksum, name, string parameters, code and
 * version. ToMaterialInfo copies the id, name, code and version into a MaterialInfo marked as a
 * training.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using ProtoBuf;

namespace Calvanex.Package.Contracts.Courses;

[Serializable]
[ProtoContract]
[PublicAPI]
public class TrainingInfo
{
    [ProtoMember(1)]
    [System.Runtime.Serialization.DataMember]
    public Guid Id { get; set; }

    [ProtoMember(2)]
    public DateTime Timestamp { get; set; }

    [ProtoMember(3)]
    public string Checksum { get; set; }

    [ProtoMember(4)]
    [System.Runtime.Serialization.DataMember]
    public string Name { get; set; }

    /// <summary>
    /// No default is set, so this is null until assigned.
    /// </summary>
    [ProtoMember(5)]
    public IDictionary<string, string> Params { get; set; }

    [ProtoMember(6)]
    [System.Runtime.Serialization.DataMember]
    public string Code { get; set; }

    [ProtoMember(7)]
    [System.Runtime.Serialization.DataMember]
    public int Version { get; set; }

    public MaterialInfo ToMaterialInfo() => new MaterialInfo
    {
        Id = Id,
        Name = Name,
        Code = Code,
        Version = Version,
        IsTraining = true
    };
}
