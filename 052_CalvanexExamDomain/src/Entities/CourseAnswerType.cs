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
    HandWritten
}
