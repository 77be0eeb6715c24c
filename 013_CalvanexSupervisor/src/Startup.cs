/*
 * Configures the supervisor host. The constructor builds a log4net logger and a
 * SupervisorConfiguration from configuration values with defaults. ConfigureServices registers the
 * two EF Core contexts, the singleton managers, providers and runners, and the transient
 * repositories. Configure sets up exception handling and controller routing, then starts the
 * supervisor lifecycle in the background. The constructor runs before ConfigureServices, so _log
 * and _configuration are ready when the registrations capture them. On shutdown,
 * ApplicationStopping terminates the supervisor through the same lifecycle manager.
 */
namespace Calvanex.Supervisor
{
    using System;
    using System.IO;
    using System.Net.Http;
    using System.Threading.Tasks;
    using Domain;
    using Domain.Implementations;
    using Domain.Implementations.Providers;
    using Domain.Providers;
    using EfDal;
    using EventStore.Dal;
    using Logging;
    using Messaging;
    using Microsoft.AspNetCore.Builder;
    using Microsoft.AspNetCore.Diagnostics;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.AspNetCore.Http;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.Extensions.Hosting;
    using Microsoft.Extensions.Logging;
    using Npgsql;
    using Shared.Logging;
    using Shared.ProcessManagement;
    using Shared.ProcessManagement.Implementations;

    public class Startup
    {
        private readonly ILogger _log;
        /// <summary>
        /// Saved in Configure so that the stopping callback, which runs later on another thread,
        /// can reach the service provider.
        /// </summary>
        private volatile IApplicationBuilder _app;
        private readonly ISupervisorConfiguration _configuration;

        public Startup(IConfiguration configuration)
        {
            LoggerFactory loggerFactory = new ();
            // log4net.config is read from the directory the process started in, not from the SDK
            // directory.
            _log = loggerFactory.AddLog4Net(Path.Combine(Program.CurrentDirectory, "log4net.config"))
                                .CreateLogger("supervisor");
            // The default connection string applies only when the key is missing. It is passed
            // through GetModifiedConnectionString before use.
            string connString = configuration.GetValue(Consts.ConnectionString, "Host=127.0.0.1;Port=5555;Username=postgres;Password=<password>;Database=Calvanex;Search Path='\"CalvanexCatalogue\"'");
            // Timings are in milliseconds: a 3000 ms watch interval, a 120000 ms (2 min) ping
            // timeout and a 180000 ms (3 min) wait after a node restart. Each microservice value
            // has the form "relative path|port", e.g. Calvanex.Exam on 9045.
            _configuration = new SupervisorConfiguration(configuration.GetValue(Consts.WatchIntervalInMilliseconds, Consts.DefaultWatchIntervalInMilliseconds),
                                                             configuration.GetValue(Consts.PingMaxTimeoutInMilliseconds, Consts.DefaultPingMaxTimeoutInMilliseconds),
                                                             configuration.GetValue(Consts.WatchIntervalInMillisecondsAfterRestartNode, Consts.DefaultWatchIntervalInMillisecondsAfterRestartNode),
                                                             configuration.GetValue(Consts.CheckThatPostgresIsStartedRetry, Consts.DefaultCheckThatPostgresIsStartedRetry),
                                                             PostgreSQLConnectionService.GetModifiedConnectionString(connString),
                                                             configuration.GetValue(Consts.UseExternalDb, Consts.DefaultUseExternalDb),
                                                             configuration.GetValue(Consts.CalvanexExamMicroservice, Consts.DefaultCalvanexExamMicroservice),
                                                             configuration.GetValue(Consts.CalvanexSinkMicroservice, Consts.DefaultCalvanexSinkMicroservice),
                                                             configuration.GetValue(Consts.CalvanexAuthMicroservice, Consts.DefaultCalvanexAuthMicroservice),
                                                             configuration.GetValue(Consts.CalvanexSubMicroservice, Consts.DefaultCalvanexSubMicroservice),
                                                             configuration.GetValue(Consts.CalvanexStatMicroservice, Consts.DefaultCalvanexStatMicroservice),
                                                             configuration.GetValue(Consts.ResolvePgActivityLogging, Consts.DefaultResolvePgActivityLogging));
        }

        public void ConfigureServices(IServiceCollection services)
        {
            // By now the working directory is the SDK directory, so the logs folder is created
            // there.
            string logsAbsoluteDirPath = Path.Combine(Directory.GetCurrentDirectory(), "logs");
            if( Directory.Exists(logsAbsoluteDirPath) == false)
            {
                Directory.CreateDirectory(logsAbsoluteDirPath);
            }
            services.AddControllers();

            // The local context is scoped and retries up to five times on transient Npgsql
            // failures.
            services.AddEntityFrameworkNpgsql().AddDbContext<CalvanexContext>(
            options =>options.UseNpgsql(_configuration.ConnectionString, opts => opts.EnableRetryOnFailure(5)),  
                ServiceLifetime.Scoped, 
                ServiceLifetime.Scoped);

            // The event-store context is pooled over the same connection string as the local
            // context.
            services.AddDbContextPool<CalvanexEventStoreDbContext>(options => options.UseNpgsql(_configuration.ConnectionString));
            
            // The same logger instance is shared as a singleton by every component that asks for
            // ILogger.
            services.AddSingleton<ILogger>(_log);
            services.AddSingleton<ILoggerBatch, LoggerBatch>();
            services.AddSingleton<ISupervisorConfiguration>(_configuration);
            services.AddSingleton<INginxLifecycleManager, NginxLifecycleManager>();
            services.AddSingleton<ICalvanexProcessLifecycleManager, CalvanexProcessLifecycleManager>();
            services.AddSingleton<IPostgresLifecycleManager, PostgresLifecycleManager>();
            services.AddSingleton<INginxSettingsProvider, NginxSettingsProvider>();
            services.AddSingleton<IDeserializer, JsonDeserializerBasedOnNewtonsoft>();
            services.AddSingleton<IDistributionInfoProvider, DefaultDistributionInfoProvider>();
            services.AddSingleton<ISupervisorLifecycleManager, DefaultSupervisorLifecycleManager>();
            services.AddSingleton<ISupervisor, DefaultSupervisor>();
            services.AddSingleton<IAvailabilityChecker, AvailabilityCheckerBasedOnHttpClient>();
            services.AddSingleton<IEventStoreConsumerRunner, EventStoreConsumerRunner>();
            services.AddSingleton<IConnectionsPoolsCleaner, ConnectionsPoolsCleaner>();
            // These factories build their crypto providers directly. They resolve their
            // dependencies in a chain: quota provider, then activation checker, then distribution
            // info provider.
            services.AddSingleton<ICustomNodeActivationKeyInfoProvider>(c =>
                new DefaultCustomNodeActivationKeyInfoProvider(new CustomNodeActivationKeyCryptoProvider(), _log));
            services.AddSingleton<IExclusiveActivationChecker>(c =>
                new ExclusiveActivationCheckerBasedOnAatFile(new AatCryptoProvider(), 
                                                             c.GetService<IDistributionInfoProvider>(),
                                                             _log));
            services.AddSingleton<IMaxQuotaProvider>(c => 
                new DefaultMaxQuotaProvider(c.GetService<IExclusiveActivationChecker>(),
                                            new RootActivationKeyInfoCryptoProvider(),
                                            c.GetService<IDeserializer>(), 
                                            _log));
            // One HttpClient is shared by every consumer, and its timeout equals the configured
            // ping timeout.
            services.AddSingleton(c => new HttpClient()
            {
                Timeout = TimeSpan.FromMilliseconds(_configuration.PingMaxTimeoutInMilliseconds)
            });
            // Repositories are transient, so each resolution gets a new instance over the scoped
            // CalvanexContext.
            services.AddTransient<Domain.Repositories.IReadOnlyEntityRepository<Domain.Entities.CalvanexProcess>, CalvanexProcessRepository>();
            services.AddTransient<Domain.Repositories.IReadOnlyEntityRepository<Domain.Entities.KVPartition>, KVPartitionRepository>();
            services.AddTransient<Domain.Repositories.IPgActiveRepository, PgStatActivityRepository>();
            services.AddTransient<Domain.Repositories.IInsertOnlyEntityRepository<Domain.Entities.SecurityEventType>, SecurityEventRepository>();
        }

        public void Configure(IApplicationBuilder app, IWebHostEnvironment env, IHostApplicationLifetime applicationLifetime)
        {
            _app = app;
            // Tags later log entries with the loopback address.
            _log.AddProperty("ip", "127.0.0.1");
            if (env.IsDevelopment())
            {
                app.UseDeveloperExceptionPage();
            }
            else
            {
                // Outside development, an unhandled exception is logged in full and only its message is
                // written into the response body.
                app.UseExceptionHandler(builder =>
                {
                    // With no exception feature present, the handler writes nothing to the body.
                    builder.Run(async context =>
                    {
                        IExceptionHandlerFeature exceptionHandlerFeature = context.Features.Get<IExceptionHandlerFeature>();
                        if (exceptionHandlerFeature is null)
                        {
                            return;
                        }

                        _log.LogError($"Unhandled exception: [{exceptionHandlerFeature.Error}].");
                        await context.Response.WriteAsync(exceptionHandlerFeature.Error.Message).ConfigureAwait(false);
                    });
                });
            }

            app.UseRouting();

            app.UseEndpoints(endpoints =>
            {
                // For example, api/x/y/1 maps to controller x, action y, id 1, and the id segment
                // may be omitted.
                endpoints.MapControllerRoute("api",
                    "api/{controller}/{action}/{id?}");
            });

            // The scope is disposed right after Task.Run starts. The supervisor and lifecycle
            // manager resolved from it are singletons, so they outlive the scope.
            using (IServiceScope scope = app.ApplicationServices.GetRequiredService<IServiceScopeFactory>().CreateScope())
            {
                ISupervisor supervisor = scope.ServiceProvider.GetRequiredService<ISupervisor>();
                ISupervisorLifecycleManager supervisorLifecycleManager = scope.ServiceProvider.GetRequiredService<ISupervisorLifecycleManager>();

                // This call is not awaited, so Configure returns and the host starts serving while
                // the lifecycle loop runs.
                Task.Run(() => supervisorLifecycleManager.RunAsync(supervisor));
            }
            applicationLifetime.ApplicationStopping.Register(ApplicationStopping);
        }

        private void ApplicationStopping()
        {
            using IServiceScope scope = _app.ApplicationServices.GetRequiredService<IServiceScopeFactory>().CreateScope();
            ISupervisor supervisor = scope.ServiceProvider.GetRequiredService<ISupervisor>();
            ISupervisorLifecycleManager supervisorLifecycleManager = scope.ServiceProvider.GetRequiredService<ISupervisorLifecycleManager>();
            // Blocks the stopping callback until termination completes, so shutdown waits for the
            // supervisor to finish.
            supervisorLifecycleManager.TerminateAsync(supervisor, false).Wait();
        }
    }
}
