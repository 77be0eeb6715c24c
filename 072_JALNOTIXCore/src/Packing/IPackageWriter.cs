namespace JALNOTIX.Core.Packing
{
    /// <summary>
    /// Объект записи, освобождающийся как только закрыт пакет
    /// </summary>
    public interface IPackageWriter {
        /// <summary>
        /// alias is the file's name inside the package.
        /// </summary>
        void AddFile(string filePath, string alias);
        void Save(string packagePath);
    }
}
