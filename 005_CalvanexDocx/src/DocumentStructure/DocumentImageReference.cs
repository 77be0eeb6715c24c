using DocumentFormat.OpenXml.Packaging;
using System;
using System.IO;

namespace Calvanex.Docx.DocumentStructure
{
    /// <summary>
    /// Ссылка на изображение документа
    /// </summary>
    public class DocumentImageReference : DocumentElement
    {
        private ImagePart _part;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="name">Имя файла изображения</param>
        /// <param name="part">Часть документа, содержащая изображение</param>
        public DocumentImageReference(string name, ImagePart part)
        {
            Name = name;
            _part = part;
        }

        /// <summary>
        /// Имя файла изображения
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Открывает поток для чтения содержимого файла
        /// </summary>
        /// <returns>Поток для чтения содержимого файла</returns>
        public Stream OpenStream()
        {
            return new ImageConversionStream(_part);
        }

        /// <summary>
        /// Тип элемента
        /// </summary>
        public override DocumentStructureElementType Type
        {
            get
            {
                return DocumentStructureElementType.ImageReference;
            }
        }
    }
}
