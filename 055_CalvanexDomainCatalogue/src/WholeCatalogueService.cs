using System;

namespace Calvanex.Domain.Catalogue
{
    /// <summary>
    /// Формат архива с курсом
    /// </summary>
    public enum CoursePackageFormat
    {
        /// <summary>
        /// Архив с несколькими XML-файлами в кодировке UTF-8
        /// </summary>
        InfoPathZip,

        /// <summary>
        /// Обычный XML-файл в кодировке UTF-8
        /// </summary>
        InfoPathXml,

        /// <summary>
        /// ECP
        /// </summary>
        Ecp,

        /// <summary>
        /// ETP
        /// </summary>
        Etp,

        /// <summary>
        /// Формат курса не определен
        /// </summary>
        Unknown,

        Encp,
    }

    /// <summary>
    /// Single bits are 1, 2, 4, 8 and 16. Personal = 6, NonCommercial = 6|8|16 = 30, and Any = 1|30
    /// = 31. Test membership with a bitwise &amp; or HasFlag, not with equality.
    /// </summary>
    [Flags]
    public enum CourseSource
    {
        /// <summary>
        /// Коммерческие курсы
        /// </summary>
        Commercial = 1,
        /// <summary>
        /// курсы, сформированные пользователем.
        /// </summary>
        CreatedByUser = 2,
        /// <summary>
        /// курсы, сформированные (сгенерированные) пользователем.
        /// </summary>
        GeneratedByUser = 4,
        /// <summary>
        /// курсы, сформированные автоматичеки - по нормативам.
        /// </summary>
        GeneratedFromNormatives = 8,
        /// <summary>
        /// курсы, сформированные автоматичеки - по тегам.
        /// </summary>
        GeneratedFromTag = 16,
        Base = 32,
        Builder = 64,
        CourseCalvanex = 128,
        Store = 256,
        Virtual = 512,

        /// <summary>
        /// ветка с пользовательскими курсами
        /// </summary>
        Personal = CreatedByUser | GeneratedByUser,

        /// <summary>
        /// курсы, которые не коммерческие: пользовательские, сгенерированные по нормам, сгенерированные по тегу
        /// </summary>
        NonCommercial = Personal | GeneratedFromNormatives | GeneratedFromTag | GeneratedFromTag,

        /// <summary>
        /// курсы любого типа (имеются в каталоге)
        /// </summary>
        Any = Commercial | NonCommercial
    }
}
