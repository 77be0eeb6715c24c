/*
 * Stores one question image: its name, owning question id, version, MIME type and data as a
 * string.
 */
namespace Calvanex.Exam.Domain.Entities;

public class QuestionImage : Entity<int>
{
    public QuestionImage()
    {
    }

    public string Name { get; set; }

    public Guid QuestionId { get; set; }

    public int Version { get; set; }

    public string Mime { get; set; }

    public string Data { get; set; }
}
