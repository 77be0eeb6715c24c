/*
 * Boots the web service. It reads settings into one DefaultSubConfiguration with built-in
 * defaults, then registers the Entity Framework contexts, the configured HttpClient, domain
 * services, repositories and three background services. It initializes the local database and two
 * sequences before the app starts serving. The same configuration object feeds the HTTP handler
 * setup, the distribution info provider and the downloads directory check. Controllers use the
 * default route, and outside Development unhandled exceptions are logged and answered with a
 * generic message.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Calvanex.EventStore.Dal;
using Calvanex.Sub;
using Calvanex.Package.Implementation;
using Calvanex.Sub.BackgroundServices;
using Calvanex.Sub.Configuration;
using Calvanex.Sub.Dal.Ef;
using Calvanex.Sub.Dal.Ef.Repositories;
using Calvanex.Sub.Domain;
using Calvanex.Sub.Domain.Implementations;
using Calvanex.Sub.Domain.Repositories;
using Calvanex.Sub.Logging;
using Calvanex.Sub.Network;
using Calvanex.Sub.Services;
using System.Text;
using System.Text.Json;
using Calvanex.Package;
using Npgsql;

internal class Program
{
    private static async Task Main(string[] args)
    {
        // Makes legacy code-page encodings available through Encoding.GetEncoding, which .NET does
        // not provide by default.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        // Restores Npgsql's pre-6.0 timestamp mapping; it must be set before Npgsql is first used,
        // so it comes ahead of any database setup.
        AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
        WebApplicationBuilder builder = WebApplication.CreateBuilder(args);

        // Инициализация логгера 
        LoggerFactory loggerFactory = new LoggerFactory();
        loggerFactory.AddLog4Net();
        // This logger instance is registered as a singleton below and is also captured by the
        // exception handler lambda.
        var log = loggerFactory.CreateLogger("calvanex-sub");

        // Each setting falls back to its literal default when the key is missing. All arguments
        // are positional, so their order must match the DefaultSubConfiguration constructor.
        var configuration = new DefaultSubConfiguration(
            builder.Configuration.GetValue<string>("CatalogDownloadUrl", "https://testsrv.updates.example/api/catalog"),
            builder.Configuration.GetValue<string>("CoursesDownloadRequestUrl", "https://testsrv.updates.example/api/olimpoks/request"),
            builder.Configuration.GetValue<string>("CoursesDownloadUrl", "https://testsrv.updates.example/api/olimpoks/download?ID="),
            builder.Configuration.GetValue<string>("DownloadsDirPath", "./Downloads/"),
            builder.Configuration.GetValue<double>("InternetRequestTimeout", 100000),
            builder.Configuration.GetValue<string>("CatalogDirPath", "./../../data/"),
            builder.Configuration.GetValue<string>("RSAPublicKeyPath", "./rsa.pub"),
            builder.Configuration.GetValue<string>("CalvanexEdiPath", "./../../modules/Calvanex/Calvanex.edi"),
            builder.Configuration.GetValue<string>("CoursesGenerationOutDirectory", "./../../update/"),
            builder.Configuration.GetValue<string>("CcatPath", "./../../data/ccat.scc"),
            builder.Configuration.GetValue<string>("JALNOTIXPath", "./../../"),
            builder.Configuration.GetValue<string>("ProxyAddress", ""),
            builder.Configuration.GetValue<bool>("BypassProxyOnLocal", false),
            builder.Configuration.GetValue<string>("ProxyLogin", ""),
            builder.Configuration.GetValue<string>("ProxyPassword", ""),
            builder.Configuration.GetValue<bool>("TrustAllCertificates", false),
            builder.Configuration.GetValue<int>("EventStoreConsumerWaitMilliseconds", 10000),
            builder.Configuration.GetValue<int>("EventStoreProducerWaitMilliseconds", 10000),
            builder.Configuration.GetValue<int>("CoursesUpdateBackgroundWaitMilliseconds", 10000),
            builder.Configuration.GetValue<bool>("AutoDetectSystemProxyServer", false)
        );

        // A null naming policy keeps C# property names unchanged in JSON instead of camel-casing
        // them.
        builder.Services.AddControllers().AddJsonOptions(options =>
                        options.JsonSerializerOptions.PropertyNamingPolicy = null);

        builder.Services.Configure<Microsoft.AspNetCore.Server.Kestrel.Core.KestrelServerOptions>(builder.Configuration.GetSection("Kestrel"));


        var calvanexConnectionString = builder.Configuration.GetConnectionString("DefaultConnection");
        // The password in the connection string may be replaced, or appended, from an environment
        // variable before the string is used.
        var calvanexConnection = PostgreSQLConnectionService.GetModifiedConnectionString(calvanexConnectionString);
        // Both pooled contexts get the same connection string, so the local data and the event
        // store live in one database.
        builder.Services.AddDbContextPool<CalvanexSubLocalDbContext>(options => options.UseNpgsql(calvanexConnection));
        builder.Services.AddDbContextPool<CalvanexEventStoreDbContext>(options => options.UseNpgsql(calvanexConnection));

        builder.Services.AddHttpClientFactory(configuration);

        // Registered under ILogger, the static type CreateLogger returns, so services that ask for
        // a non-generic ILogger get this instance.
        builder.Services.AddSingleton(log);
        builder.Services.AddSingleton<ILoggerBatch, LoggerBatch>();
        builder.Services.AddSingleton<ISubConfiguration>(configuration);
        builder.Services.AddSingleton<ICoursesUpdateRequestFactory, DefaultCoursesUpdateRequestFactory>();
        builder.Services.AddSingleton<ICourseUpdateStarter, DefaultCourseUpdateStarter>();
        builder.Services.AddSingleton<ICoursesDownloader, DefaultCoursesDownloader>();
        builder.Services.AddSingleton<ICoursePackageWriterFactory, EcpCoursePreparedWriterFactory>();
        builder.Services.AddSingleton<ICoursePackageReaderFactory, EcpCourseReaderFactory>();
        builder.Services.AddSingleton<ICoursesGenerator, DefaultCoursesGenerator>();
        builder.Services.AddSingleton<IGeneratorDocumentParser, DefaultGeneratorDocumentParser>();
        builder.Services.AddSingleton<ITicketGeneratorFactory, DefaultTicketGeneratorFactory>();
        builder.Services.AddSingleton<IZipArchiveService, DefaultZipArchiveService>();
        builder.Services.AddSingleton<ICatalogUpdaterViaZipArchive, DefaultCatalogUpdaterViaZipArchive>();
        builder.Services.AddSingleton<IPackagePartDeserializer, PackagePartDeserializerBasedOnProtoBuf>();
        builder.Services.AddSingleton<ICcatSerializer, DefaultCcatSerializerBasedOnProtoBuf>();
        builder.Services.AddSingleton<ICourseOutFilePathTransformer, DefaultCourseOutFilePathTransformer>();
        builder.Services.AddSingleton<ICcatGenerator, DefaultCcatGenerator>();
        builder.Services.AddSingleton<IMaterialsInfoProvider, DefaultMaterialsInfoProvider>();
        builder.Services.AddSingleton<ITrainingPackageReaderFactory, EtpTrainingPackageReaderFactory>();
        // Built through a factory so the constructor receives CalvanexEdiPath directly from the
        // configuration object.
        builder.Services.AddSingleton<IDistributionInfoProvider>(_ => new DefaultDistributionInfoProvider(configuration.CalvanexEdiPath));
        builder.Services.AddSingleton<IUpdateModuleRunner, UpdateModuleRunner>();
        builder.Services.AddSingleton<ICoursesFromZipProvider, DefaultCoursesFromZipProvider>();
        builder.Services.AddSingleton<IUpdateCoursesViaZipArchiveRequestFactory, DefaultUpdateCoursesViaZipArchiveRequestFactory>();
        builder.Services.AddSingleton<IUpdateCoursesViaZipArchiveRequestFactory, DefaultUpdateCoursesViaZipArchiveRequestFactory>();

        // Transient registrations give a new instance on every resolution, including the
        // resolutions inside the startup scope below.
        builder.Services.AddTransient<ISubConfigurationChangeService, DefaultSubConfigurationChangeService>();
        builder.Services.AddTransient<CalvanexSubLocalDbInitializer>();
        builder.Services.AddTransient<IEventRepository, DefaultEventRepository>();
        builder.Services.AddTransient<IActiveOperationRepository, DefaultActiveOperationRepository>();
        builder.Services.AddTransient<IAddCoursesUpdateQueueItemRepository, DefaultAddCoursesUpdateQueueItemRepository>();
        builder.Services.AddTransient<IFetchAndUpdateCoursesUpdateQueueItemRepository, DefaultFetchAndUpdateCoursesUpdateQueueItemRepository>();
        builder.Services.AddTransient<IFetchMaxCoursesUpdateQueueItemSequenceRepository, DefaultFetchMaxCoursesUpdateQueueItemSequenceRepository>();
        builder.Services.AddTransient<ICourseGeneratedStatesRepositoryFactory, DefaultCourseGeneratedStatesRepositoryFactory>();
        builder.Services.AddTransient<ICatalogUpdaterViaInternet, DefaultCatalogUpdaterViaInternet>();
        builder.Services.AddTransient<IUnhandledEventRepository, DefaultUnhandledEventRepository>();
        builder.Services.AddTransient<IEventStoreReducer, DefaultEventStoreReducer>();

        // Hosted services start when app.Run starts the host, so they run only after the
        // initialization block below has finished.
        builder.Services.AddHostedService<CoursesUpdateBackgroundService>();
        builder.Services.AddHostedService<EventStoreProducerBackgroundService>();
        builder.Services.AddHostedService<EventStoreConsumerBackgroundService>();

        // One instance is exposed through both interfaces, so a cancel requested through
        // IManualCancelService reaches the tokens handed out by IManualCancellationTokenProvider.
        var coursesUpdateBackgroundServiceCancellationTokenProvider = new DefaultManualCancellationTokenProvider();

        builder.Services.AddSingleton<IManualCancellationTokenProvider>(serviceProvider =>
            coursesUpdateBackgroundServiceCancellationTokenProvider);

        builder.Services.AddSingleton<IManualCancelService>(serviceProvider =>
            coursesUpdateBackgroundServiceCancellationTokenProvider);

        var app = builder.Build();
        // A scope is created because the pooled DbContexts are registered as scoped services;
        // disposing the scope returns them to the pool.
        using (var scope = app.Services.GetRequiredService<IServiceScopeFactory>().CreateScope())
        {
            // The database is initialized first, because both sequence initializations query it
            // through their repositories.
            await scope.ServiceProvider.GetRequiredService<CalvanexSubLocalDbInitializer>().InitializeIfNeededAsync();
            await EventQueueSequence.InitAsync(scope.ServiceProvider.GetRequiredService<IEventRepository>());
            await CoursesUpdateQueueItemSequence.InitAsync(scope.ServiceProvider
                .GetRequiredService<IFetchMaxCoursesUpdateQueueItemSequenceRepository>());
        }

        // Created before the app starts serving; a relative path such as the default ./Downloads/
        // resolves against the working directory.
        if (!Directory.Exists(configuration.DownloadsDirPath))
        {
            Directory.CreateDirectory(configuration.DownloadsDirPath);
        }

        // Development shows full exception details in the browser; every other environment uses
        // the handler below.
        if (app.Environment.IsDevelopment())
        {
            app.UseDeveloperExceptionPage();
        }
        else
        {
            app.UseExceptionHandler(
                b => b.Run(async context =>
                    {
                        var exceptionHandlerFeature = context.Features.Get<Microsoft.AspNetCore.Diagnostics.IExceptionHandlerFeature>();
                        // Without the feature there is nothing to log, so the response is left
                        // with no body.
                        if (exceptionHandlerFeature is null)
                        {
                            return;
                        }

                        var exceptionText = exceptionHandlerFeature.Error.ToString();

                        // The full exception text, stack trace included, goes only to the log,
                        // together with the method, path and query string.
                        log.LogError($"Unhandled exception while processing {context.Request.Method} {context.Request.Path}{context.Request.QueryString}: [{exceptionText}].");
                        // Clients receive only this fixed message; the middleware has already set
                        // status 500.
                        await context.Response.WriteAsync("An internal server error occurred.");
                    }
                )
            );
        }

        // Routing must come before UseEndpoints so the matched route is available when endpoints
        // run.
        app.UseRouting();

        app.UseEndpoints(endpoints =>
        {
            // The default route pattern is {controller=Home}/{action=Index}/{id?}.
            endpoints.MapDefaultControllerRoute();
        });
        // Blocks until the host shuts down, and this is also where the hosted services start.
        app.Run();
    }
}
