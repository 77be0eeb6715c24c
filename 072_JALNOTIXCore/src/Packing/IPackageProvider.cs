namespace JALNOTIX.Core.Packing
{
    /// <summary>
    /// Провайдер пакета содержит информацию о пакете: 
    /// - механизмы чтения и записи
    /// </summary>
    public interface IPackageProvider {
        /// <summary>
        /// Read opens an existing package; Create starts a writer for a new one.
        /// </summary>
        IPackageReader Read(string packagePath);
        IPackageWriter Create(string packagePath);
    }
}
