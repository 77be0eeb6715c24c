using System;
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.Entities
{
    /// <summary>
    /// Базовый класс материала (курса, тренинга, нормативов)
    /// </summary>
    public abstract class MaterialBase
    {
        /// <summary>
        /// Id материала
        /// </summary>
        public virtual int Id { get; set; }

        /// <summary>
        /// Id самой свежей версии материала
        /// </summary>
        public virtual Guid MaterialId { get; set; }

        /// <summary>
        /// Версия материала
        /// </summary>
        public virtual int Version { get; set; }

        /// <summary>
        /// Контрольная сумма файла
        /// </summary>
        public virtual string Checksum { get; set; }

        /// <summary>
        /// Дата выпуска материала
        /// </summary>
        public virtual DateTime DateIssued { get; set; }

        /// <summary>
        /// Дата загрузки материала в информационную сеть
        /// </summary>
        public virtual DateTime UploadDate { get; set; }

        /// <summary>
        /// Код материала
        /// </summary>
        public virtual string Code { get; set; }

        /// <summary>
        /// Код материала без учёта версии
        /// </summary>
        public string CodeWithoutVersion { get { return Code.Split('.')[0]; } }

        /// <summary>
        /// Название материала
        /// </summary>
        public virtual string Name { get; set; }

        public virtual Int32 ActivationNumber { get; set; }
        
        public virtual CourseSource CourseSource { get; set; }

        /// <summary>
        /// IsTraining below reads the extension of this name.
        /// </summary>
        public virtual string FileName { get; set; }


        /// <summary>
        /// Case matters and FileName must be non-null. For example, "intro.etp" is a training and
        /// "intro.ETP" is not.
        /// </summary>
        public bool IsTraining { get { return FileName.EndsWith(".etp"); } }



        /// <summary>
        /// Является ли материал анкетой
        /// </summary>
        public virtual bool IsQuestionnaire { get; set; }

        public override string ToString()
        {
            // Null parts join as empty and Trim drops the extra space. Code "A1.2" with Name
            // "Safety" gives "A1.2 Safety", and a null Code with Name "Safety" gives "Safety".
            return String.Join(" ", Code, Name).Trim();
        }
    }
}
