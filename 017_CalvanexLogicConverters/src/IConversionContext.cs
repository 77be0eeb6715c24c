using Funq;
using System;

namespace Calvanex.Logic.Converters
{
    /// <summary>
    /// Контекст конвертации. В его рамках каждый объект, участвующий в конвертации
    /// не должен изменяться более одного раза. Также объекты удаленной базы должны
    /// быть вытянуты во избежании их одновременного или раздельного изменения.
    /// Таким образом можно устранить сразу две проблемы:
    /// 
    /// - Дублирование изменений. Дублирование изменений API \ базы данных является
    ///   злом, поскольку неизвестно к чему они приведут.
    ///   
    /// - Нарушение ссылочной целостности. Может возникнуть ситуация, когда объекты
    ///   с внешними ключами изменены отдельно.
    /// </summary>
    public interface IConversionContext : IDisposable
    {
        /// <summary>
        /// Идентификатор контекста.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// The Funq container for this context. The context is IDisposable, so whatever it exposes
        /// should be used only until it is disposed.
        /// </summary>
        Container Container { get; }
    }
}
