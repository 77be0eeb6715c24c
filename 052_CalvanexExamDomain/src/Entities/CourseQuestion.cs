using ProtoBuf;

namespace Calvanex.Exam.Domain.Entities;

/// <summary>
/// A question as stored in a course package (protobuf, tags of the package format) and as dumped
/// with an attempt (JSON). Version is the course version, set after reading.
/// </summary>
[ProtoContract]
public class CourseQuestion
{
    [ProtoMember(1)]
    public Guid Id { get; set; }

    public int Version { get; set; }

    [ProtoMember(2)]
    public Guid Topic { get; set; }

    [ProtoMember(3)]
    public string Text { get; set; }

    [ProtoMember(4)]
    public string Help { get; set; }

    [ProtoMember(5)]
    public CourseAnswerType AnswerType { get; set; }

    [ProtoMember(6)]
    public CourseQuestionAnswer[] Answers { get; set; }

    /// <summary>
    /// Starts empty: a package stores no entry for a question without images.
    /// </summary>
    [ProtoMember(7)]
    public IDictionary<string, string> Images { get; set; } = new Dictionary<string, string>();

    [ProtoMember(8)]
    public string QuestionMainImg { get; set; }
}

[ProtoContract]
public class CourseQuestionAnswer
{
    [ProtoMember(1)]
    public int Id { get; set; }

    [ProtoMember(2)]
    public string Text { get; set; }

    [ProtoMember(3)]
    public bool IsCorrect { get; set; }
}
