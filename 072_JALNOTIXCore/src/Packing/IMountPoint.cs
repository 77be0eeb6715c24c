namespace JALNOTIX.Core.Packing
{
    /// <summary>
    /// Точка монтирования
    /// </summary>
    /// <example>
    /// местоположение некоторой сущности относительно некоторого пути в общем
    /// пространстве путей
    /// </example>
    public interface IMountPoint {
        /// <summary>
        /// Монтирование сущности в данное место
        /// </summary>
        /// <param name="mountable">монтируемая сущность</param>
        void Mount(IMountable mountable);

        /// <summary>
        /// Монтирование сущности к некоторому представителю точки монтирования 
        /// относительно данного объекта
        /// </summary>
        /// <param name="point">точка монтирования, к которой мы обращаемся
        /// условно - некоторый контекст или сущность или расположение</param>
        /// <param name="mountable">монтируемый объект</param>
        void Mount(string point, IMountable mountable);
    }
}
