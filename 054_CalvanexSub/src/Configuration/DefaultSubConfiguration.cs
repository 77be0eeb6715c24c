using Calvanex.Sub.Domain;

namespace Calvanex.Sub.Configuration
{
    /// <summary>
    /// Стандартные настройки.
    /// </summary>
    public class DefaultSubConfiguration : ISubConfiguration
    {
        /// <summary>
        /// Many neighbouring parameters share the type string, so a swapped argument still
        /// compiles. Check positions when adding one.
        /// </summary>
        public DefaultSubConfiguration(string catalogDownloadUrl, string coursesDownloadRequestUrl, string coursesDownloadUrl,
                                       string downloadsDirPath, double internetRequestTimeout,
                                       string catalogDirPath, string rsaPublicKey, string calvanexEdiPath,
                                       string coursesGenerationOutDirectory, string ccatPath, string jalnotixPath,
                                       string proxyAddress, bool bypassProxyOnLocal, string proxyLogin, string proxyPassword, 
                                       bool trustAllCertificates,
                                       int eventStoreConsumerWaitMilliseconds, int eventStoreProducerWaitMilliseconds,
                                       int coursesUpdateBackgroundWaitMilliseconds, bool autoDetectSystemProxyServer)
        {
            CatalogDownloadUrl = catalogDownloadUrl;
            CoursesDownloadRequestUrl = coursesDownloadRequestUrl;
            CoursesDownloadUrl = coursesDownloadUrl;
            // InternetRequestTimeout is a double here but an int in the settings file model.
            InternetRequestTimeout = internetRequestTimeout;
            CatalogDirPath = catalogDirPath;

            // Fixed value that is not read from settings; any lookup of the named client has to
            // use this exact text.
            HttpClientName = "main http client";
            // The rsaPublicKey argument is a file path, stored as RSAPublicKeyPath.
            RSAPublicKeyPath = rsaPublicKey;
            CalvanexEdiPath = calvanexEdiPath;
            CoursesGenerationOutDirectory = coursesGenerationOutDirectory;
            CcatPath = ccatPath;
            DownloadsDirPath = downloadsDirPath;
            JALNOTIXPath = jalnotixPath;

            // 1 << 20 is 1,048,576 bytes, a 1 MiB buffer.
            GenerationBufferSize = 1 << 20;

            ProxyAddress = proxyAddress;
            BypassProxyOnLocal = bypassProxyOnLocal;
            ProxyLogin = proxyLogin;
            ProxyPassword = proxyPassword;
            TrustAllCertificates = trustAllCertificates;
            // A relative path, so it resolves against the process working directory.
            SubConfigurationFilePath = "./appsettings.json";
            EventStoreConsumerWaitMilliseconds = eventStoreConsumerWaitMilliseconds;
            EventStoreProducerWaitMilliseconds = eventStoreProducerWaitMilliseconds;
            CoursesUpdateBackgroundWaitMilliseconds = coursesUpdateBackgroundWaitMilliseconds;
            AutoDetectSystemProxyServer = autoDetectSystemProxyServer;
        }

        /// <summary>
        /// Http-адрес каталога обновления.
        /// </summary>
        public string CatalogDownloadUrl { get; }
        
        /// <summary>
        /// Http-адрес выбранных курсов для обновления.
        /// </summary>
        public string CoursesDownloadRequestUrl { get; }
        
        /// <summary>
        /// Http-адрес обновления выбранных курсов.
        /// </summary>
        public string CoursesDownloadUrl { get; }
        
        /// <summary>
        /// Папка хранения скачанного каталога и курсов.
        /// </summary>
        public string DownloadsDirPath { get; }
        
        /// <summary>
        /// Таймаут ожидания ответа от сервера при обновлении.
        /// </summary>
        public double InternetRequestTimeout { get; }
        
        /// <summary>
        /// Путь к каталогу курсов.
        /// </summary>
        public string CatalogDirPath { get; }
        
        /// <summary>
        /// Имя http client-а.
        /// </summary>
        public string HttpClientName { get; }
        /// <summary>
        /// Путь к файлу публичному ключу.
        /// </summary>
        public string RSAPublicKeyPath { get; }
        
        /// <summary>
        /// Путь к файлу образовательных курсов.
        /// </summary>
        public string CalvanexEdiPath { get; }
        /// <summary>
        /// Путь папки для создания курса (файл инфо.xml или архив рекламных курсов)
        /// </summary>
        public string CoursesGenerationOutDirectory { get; }
        
        /// <summary>
        /// Размер буфера для записи в файл.
        /// </summary>
        public int GenerationBufferSize { get; }
        
        /// <summary>
        /// Путь к папке компиляттора.
        /// </summary>
        public string CcatPath { get; }
        
        /// <summary>
        /// Путь к файлу JALNOTIX.
        /// </summary>
        public string JALNOTIXPath { get; }

        /// <summary>
        /// Адрес прокси.
        /// </summary>
        public string ProxyAddress { get; }

        /// <summary>
        /// Не использовать прокси для локального адреса.
        /// </summary>
        /// <remarks>https://learn.microsoft.com/en-us/dotnet/api/system.net.webproxy.bypassproxyonlocal</remarks>
        public bool BypassProxyOnLocal { get; }

        /// <inheritdoc />
        public string ProxyLogin { get; }

        /// <inheritdoc />
        public string ProxyPassword { get; }

        /// <inheritdoc />
        public bool TrustAllCertificates { get; }

        /// <inheritdoc />
        public string SubConfigurationFilePath { get; }

        public int EventStoreConsumerWaitMilliseconds { get; }
        public int EventStoreProducerWaitMilliseconds { get; }
        public int CoursesUpdateBackgroundWaitMilliseconds { get; }
        /// <summary>
        /// Stored as given, and ChangeAsync compares it with incoming proxy settings.
        /// </summary>
        public bool AutoDetectSystemProxyServer { get; }
    }
}
