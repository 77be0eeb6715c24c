namespace Calvanex.Domain.Catalogue.Catalogue
{
    /// <summary>
    /// Политика фильтрации отображения элементов каталога
    /// </summary>
    public enum CatalogueShowingPolicy
    {
        /// <summary>
        /// Без фильтрации
        /// </summary>
        AllShowing = 0,
        /// <summary>
        /// Исключить ветви, содержащие элементы с выставленным в True признаком "Locked"
        /// </summary>
        NoShowingLocked = 1,
        ShowInvisibleWithoutAddEducationType = 2
    }
}
