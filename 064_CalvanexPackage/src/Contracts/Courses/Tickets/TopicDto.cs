/*
 * Protobuf topic with an id, name and description, plus id lists of questions, documents, scorms,
 * PDF documents and trainings, and a count of interactive training modules. The constructor starts
 * all five lists empty. The explicit interface member exposes the question list.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using ProtoBuf;

namespace Calvanex.Package.Contracts.Courses.Tickets;

[ProtoContract]
[PublicAPI]
public class TopicDto : IQuestionGroup<Guid>
{
    public TopicDto()
    {
        // Capacity 0 keeps an empty topic from allocating slots; each list grows on its first add.
        Questions = new List<Guid>(0);
        Documents = new List<Guid>(0);
        PdfDocuments = new List<Guid>(0);
        Scorms = new List<Guid>(0);
        Trainings = new List<Guid>(0);
    }
    
    [ProtoMember(1)]
    public virtual Guid Id { get; set; }
    
    /// <summary>
    /// Version has no ProtoMember tag, so protobuf does not write it.
    /// </summary>
    public virtual int Version { get; set; }
    
    [ProtoMember(2)]
    public string Name { get; set; }
    
    [ProtoMember(3)]
    public string Description { get; set; }
    
    [ProtoMember(4)]
    public IList<Guid> Questions { get; set; }
    
    [ProtoMember(5)]
    public IList<Guid> Documents { get; set; }
    
    [ProtoMember(6)]
    public IList<Guid> Scorms { get; set; }
    
    [ProtoMember(7)]
    public IList<Guid> PdfDocuments { get; set; }
    
    [ProtoMember(8)]
    public IList<Guid> Trainings { get; set; }

    [ProtoMember(9)]
    public int TrainingInteractiveModulesCount { get; set; }

    IEnumerable<Guid> IQuestionGroup<Guid>.Questions => Questions;
}
