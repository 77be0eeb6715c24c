namespace Calvanex.Domain.Catalogue.Entities.Pseudo
{
    /// <summary>
    /// Класс представляет состояние материала
    /// </summary>
    public class MaterialState<T> where T : MaterialBase
    {
        /// <summary>
        /// Материал
        /// </summary>
        public T Material { get; set; }

        /// <summary>
        /// Статус
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Наличие файла в файловой системе
        /// </summary>
        public bool FileExists { get; set; }
    }
}
