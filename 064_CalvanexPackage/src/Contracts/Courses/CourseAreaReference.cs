/*
 * Links a CourseArea to a display order inside that area and an area code. protobuf-net fills the
 * three properties under tags 1 to 3, building the object through the private constructor.
 */
using System;
using ProtoBuf;

namespace Calvanex.Package.Contracts.Courses;

[Serializable]
[ProtoContract]
public class CourseAreaReference
{
    /// <summary>
    /// Parameterless constructor used by the serializer.
    /// </summary>
    private CourseAreaReference()
    {
    }

    public CourseAreaReference(CourseArea area, string areaCode, int order)
    {
        Area = area;
        AreaCode = areaCode;
        Order = order;
    }

    /// <summary>Область курса.</summary>
    [ProtoMember(1)]
    public CourseArea Area { get; protected set; }

    /// <summary>Порядок вывода в области.</summary>
    [ProtoMember(2)]
    public int Order { get; protected set; }

    [ProtoMember(3)]
    public string AreaCode { get; protected set; }
}
