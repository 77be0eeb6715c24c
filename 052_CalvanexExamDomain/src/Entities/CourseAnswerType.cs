namespace Calvanex.Exam.Domain.Entities;

/// <summary>
/// Members take implicit values 0 to 4 by position. Add new ones only at the end.
/// </summary>
public enum CourseAnswerType
{
    /// <summary>
    /// Одна правильная
    /// </summary>
    Single,

    /// <summary>
    /// Много правильных
    /// </summary>
    Multiple,

    /// <summary>
    /// Прочитать и отсортировать
    /// </summary>
    Sorted,

    /// <summary>
    /// Сопоставить
    /// </summary>
    Matched,

    /// <summary>
    /// Изображения с рукописными ответами
    /// </summary>
    HandWritten,

    /// <summary>
    /// Names the exam player uses for the same types: one choice, several choices, an order, a
    /// sequence of matched pairs and a written text.
    /// </summary>
    RadioButton = Single,
    CheckBox = Multiple,
    Sorting = Sorted,
    Sequence = Matched,
    Text = HandWritten
}
