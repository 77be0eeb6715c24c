using Calvanex.Exam.Domain.Entities;
using Calvanex.Exam.Domain.ValueObjects;

namespace Calvanex.Exam
{
    /// <summary>
    /// Values set at startup and read by request threads; volatile, so a reader sees the latest
    /// reference. Each field is null until assigned.
    /// </summary>
    public static class GlobalState
    {
        /// <summary>
        /// Системные настройки использования прокси-сервера, счтываемые один раз при старте программы узла
        /// </summary>
        public static volatile ProxyServerSettings ProxyServerSettings;

        /// <summary>
        /// Настройки CSS-файла, читающегося один раз при старте программы узла
        /// </summary>
        public static volatile DefaultNodeCSSStyle CSSStyle;

        /// <summary>
        /// Активационная информация, читающаяся один раз при старте программы узла
        /// </summary>
        public static volatile ActivationInfo ActivationInfo;

        /// <summary>
        /// Полная версия авторского пакета. Взятая из версии сборки. Эта версия отображается в БД.
        /// </summary>
        public static volatile string Version;
    }
}
