/*
 * Protobuf description of one course material: its id, version, code, name, timestamp, parent area
 * references, string parameters and an optional questionnaire flag. Source and Type are never
 * written as the public flag enums. Each is held in a private enum field under tags 5 and 6, and
 * the public properties translate between the two. The public constructor fills every value, while
 * the private parameterless one only prepares empty collections. ToMaterialInfo reduces the record
 * to the fields that MaterialInfo shares.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JetBrains.Annotations;
using ProtoBuf;

namespace Calvanex.Package.Contracts.Courses;

[ProtoContract]
[PublicAPI]
public class CourseInfo
{
    // ReSharper disable IdentifierTypo
    [ProtoMember(5)]
    private CourseSourceFake _source;
    [ProtoMember(6)]
    private MaterialTypeFake _type;
    /// <summary>
    /// Writable, serialized list behind ParentAreas; RealParentAreas hands it to internal code that
    /// has to add areas.
    /// </summary>
    [ProtoMember(7)]
    private IList<CourseAreaReference> _parentAreas;

    /// <summary>
    ///     For internal use only.
    /// </summary>
    internal IList<CourseAreaReference> RealParentAreas => _parentAreas;

    private CourseInfo()
    {
        _parentAreas = new List<CourseAreaReference>();
        // ParentAreas wraps this same list read-only, so areas added to _parentAreas show through
        // it, but callers of ParentAreas cannot add or remove any.
        ParentAreas = new ReadOnlyCollection<CourseAreaReference>(_parentAreas);
        Params = new Dictionary<string, string>();
    }

    public CourseInfo(Guid id, int version, DateTime timestamp, string code, string name, CourseSource source,
        MaterialType type, CourseAreaReference[] parentAreas) : this()
    {
        Id = id;
        Version = version;
        Timestamp = timestamp;
        Source = source;
        Code = code;
        Name = name;
        Type = type;
        // Areas are copied in array order and duplicates are kept; a null array throws
        // NullReferenceException in this loop.
        foreach (var areaRef in parentAreas)
            _parentAreas.Add(areaRef);
    }

    [ProtoMember(1)]
    public Guid Id { get; set; }

    [ProtoMember(2)]
    public string Code { get; protected set; }

    [ProtoMember(3)]
    public string Name { get; protected set; }

    [ProtoMember(4)]
    public int Version { get; protected set; }

    /// <summary>
    ///     WARNING: DO NOT READ THIS FIELD
    /// </summary>
    public CourseSource Source
    {
        get
        {
            // Maps the stored private value back to the public flag. A fresh instance holds 0 in
            // _source, so it reads as Commercial until it is set or deserialized.
            switch (_source)
            {
                case CourseSourceFake.Commercial:
                    return CourseSource.Commercial;

                case CourseSourceFake.CreatedByUser:
                    return CourseSource.CreatedByUser;

                case CourseSourceFake.GeneratedByUser:
                    return CourseSource.GeneratedByUser;

                case CourseSourceFake.GeneratedFromNormatives:
                    return CourseSource.GeneratedFromNormatives;

                default:
                    throw new ArgumentException("Unrecognized CourseSource value");
            }
        }
        protected set
        {
            // Only the four single flags map. Composites such as Personal or Any, CrossPlatform
            // and undefined values all throw. Example: GeneratedByUser (4) is stored as the
            // private GeneratedByUser, which is 2.
            switch (value)
            {
                case CourseSource.Commercial:
                    _source = CourseSourceFake.Commercial;
                    break;

                case CourseSource.CreatedByUser:
                    _source = CourseSourceFake.CreatedByUser;
                    break;

                case CourseSource.GeneratedByUser:
                    _source = CourseSourceFake.GeneratedByUser;
                    break;

                case CourseSource.GeneratedFromNormatives:
                    _source = CourseSourceFake.GeneratedFromNormatives;
                    break;

                default:
                    throw new ArgumentException("Invalud CourseSource value");
            }
        }
    }

    /// <summary>
    ///     WARNING: DO NOT READ THIS FIELD
    /// </summary>
    public MaterialType Type
    {
        get
        {
            // Same translation for the material type; a fresh instance reads as Course, because
            // the private enum's 0 is Course.
            switch (_type)
            {
                case MaterialTypeFake.Course:
                    return MaterialType.Course;

                case MaterialTypeFake.Normative:
                    return MaterialType.Normative;

                case MaterialTypeFake.Training:
                    return MaterialType.Training;

                default:
                    throw new ArgumentException("Unrecognized MaterialType value");
            }
        }
        protected set
        {
            // None, Both, All and any other combination throw; Training (4) is stored as the
            // private value 2.
            switch (value)
            {
                case MaterialType.Course:
                    _type = MaterialTypeFake.Course;
                    break;

                case MaterialType.Normative:
                    _type = MaterialTypeFake.Normative;
                    break;

                case MaterialType.Training:
                    _type = MaterialTypeFake.Training;
                    break;

                default:
                    throw new ArgumentException("Invalud MaterialType value");
            }
        }
    }

    public IList<CourseAreaReference> ParentAreas { get; protected set; }

    [ProtoMember(8)]
    public IDictionary<string, string> Params
    {
        get;
        protected set;
    }

    [ProtoMember(9)]
    public DateTime Timestamp { get; protected internal set; }

    /// <summary>
    /// A questionnaire keeps its questions in order and has no wrong answers; null when the
    /// package does not say.
    /// </summary>
    [ProtoMember(10)]
    public bool? IsQuestionnaire { get; set; }

    /// <summary>
    /// IsTraining is false whatever Type holds; TrainingInfo.ToMaterialInfo is the one that sets it
    /// to true.
    /// </summary>
    public MaterialInfo ToMaterialInfo() => new MaterialInfo
    {
        Id = Id,
        Name = Name,
        Code = Code,
        Version = Version,
        IsTraining = false
    };

    /// <summary>
    /// Numbered from 0 in declaration order, so Commercial is 0 and GeneratedFromNormatives is 3;
    /// reordering these changes the serialized numbers.
    /// </summary>
    private enum CourseSourceFake
    {
        Commercial,
        CreatedByUser,
        GeneratedByUser,
        GeneratedFromNormatives
    }

    /// <summary>
    /// Course is 0, Normative 1 and Training 2 in serialized form, so this order is part of the
    /// format.
    /// </summary>
    private enum MaterialTypeFake
    {
        Course,
        Normative,
        Training
    }
}
