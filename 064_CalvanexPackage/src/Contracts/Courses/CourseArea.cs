using System;
using ProtoBuf;

namespace Calvanex.Package.Contracts.Courses;

/// <summary>
/// Область курса.
/// 
/// Структура областей:
///     * 1           - Комплект заданий ИАУП (для шаблонов заданий)
///     ** 2     - Комплект тестов ОКС
///     *** 4 - Комплект тестов ОКС:Виртуальная машина
///     *** 3 - Тренажеры
///         *** #     - Полигон по шаблонам заданий | Оболочка Варок (составление технологии)
///             делится на области по темам, которым принадлежит область
///     ** 900000 - Учебные курсы
///     *** 1000  - Загружаемые курсы
///     *** 2000  - Сгенерированные тестовые задания
/// </summary>
[ProtoContract]
public class CourseArea : UniqueObject
{
    /// <summary>
    /// Область нормативных тестов.
    /// </summary>
    public static CourseArea PersonalNormativeArea { get; private set; }


    /// <summary>
    /// Область тестов для проверки знаний.
    /// </summary>
    public static CourseArea PersonalNormativeDefaultExamArea { get; private set; }

    /// <summary>
    /// Ids are fixed so these areas match across packages. The default exam area sorts last under
    /// its parent (int.MaxValue).
    /// </summary>
    static CourseArea()
    {
        PersonalNormativeArea = new CourseArea(new Guid("4011fcba-54c5-4d78-9fcd-ab4b765f99f1"), "Комплект тестов ОКС:Норматив", 850000, null);

        PersonalNormativeDefaultExamArea = new CourseArea(new Guid("61b22bb0-0b38-4fa0-978f-28261ac5f4a9"), "Тесты для проверки знаний", int.MaxValue, PersonalNormativeArea);

        PersonalKnowledgeArea = new CourseArea(new Guid("82dda1aa-fc45-4bb8-9bdb-f9830c395999"), "Персональные учебные курсы", 900000, null);

        PersonalUploadedExamArea = new CourseArea(new Guid("cb852fff-d2f1-45e4-a9a8-f836547fdc52"), "Загруженные учебные курсы", 1000, PersonalKnowledgeArea);

        PersonalGeneratedExamArea = new CourseArea(new Guid("e4baa1ce-1d7c-4f70-8268-9b04fe4ddd47"), "Сгенерированные тесты", 2000, PersonalKnowledgeArea);
    }

    /// <summary>
    /// Область учебных курсов.
    /// Содержит пользовательские курсы.
    /// <seealso cref="Course.CourseArea"/>
    /// </summary>
    public static CourseArea PersonalKnowledgeArea { get; private set; }

    /// <summary>
    /// Область для загруженных тестов.
    /// <seealso cref="Course.CourseArea"/>
    /// </summary>
    public static CourseArea PersonalUploadedExamArea { get; private set; }

    /// <summary>
    /// Область для сгенерированных тестов.
    /// <seealso cref="TemplateTask.CourseArea"/>
    /// </summary>
    public static CourseArea PersonalGeneratedExamArea { get; private set; }

    /// <summary>Создать область тестовых заданий.</summary>
    public static CourseArea CreateNormativeExamArea(string name)
    {
        // The order is the number of whole minutes on the UTC clock, so it fits in int and later
        // areas sort later.
        return new CourseArea(Guid.NewGuid(), name, (int)(DateTime.UtcNow.Ticks / TimeSpan.TicksPerMinute), PersonalNormativeArea);
    }

    #region Конструкторы

    /// <summary>
    /// For protobuf-net.
    /// </summary>
    private CourseArea()
    {
    }

    public CourseArea(Guid id, string name, int order, CourseArea parentArea) : base(id)
    {
        Name = name;
        // Parent is serialized as a full nested value. After reading, it is a new instance, not
        // the static area.
        Parent = parentArea;
        Order = order;
    }

    #endregion

    /// <summary>
    /// Overridden only to attach tag 1 to the inherited Id.
    /// </summary>
    [ProtoMember(1)]
    public override Guid Id
    {
        get => base.Id;
        protected set => base.Id = value;
    }
    /// <summary>Наименование области.</summary>
    [ProtoMember(2)]
    public string Name { get; private set; }

    /// <summary>Предыдущая область.</summary>
    [ProtoMember(3)]
    public CourseArea Parent { get; private set; }

    /// <summary>Порядек вывода области.</summary>
    [ProtoMember(4)]
    public int Order { get; private set; }
}
