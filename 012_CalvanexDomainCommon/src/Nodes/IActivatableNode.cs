namespace Calvanex.Domain.Common.Nodes
{
    /// <summary>
    /// Предоставляет доступ к набору данных, включающих активируемый сервер
    /// </summary>
    public interface IActivatableNode
    {
        /// <summary>
        /// Ключ активации
        /// </summary>
        string ActivationKey { get; set; }

        /// <summary>
        /// Наименование учреждения-дистрибюьтора ключа активации
        /// </summary>
        string DistributionLabel { get; set; }
    }
}
