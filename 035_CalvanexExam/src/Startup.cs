/*
 * Sets up the web host. ConfigureServices registers MVC with a global filter, four PostgreSQL
 * contexts sharing one connection string, the repositories and providers, and the protobuf type
 * model. Inside one service scope, Configure initializes the local database, loads startup state
 * concurrently into GlobalState, and starts the event store consumer and producer loops. The
 * request pipeline serves files under /Content, turns unhandled exceptions into a JSONP or
 * plain-text reply, and maps two conventional controller routes.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Primitives;
using Calvanex.Exam.Domain;
using Calvanex.Exam.Domain.Entities;
using Calvanex.Exam.Domain.Repositories;
using Calvanex.Exam.Controllers;
using Calvanex.Exam.Dal.Ef.LocalDb;
using Calvanex.Exam.Dal.Ef.CalvanexCatalogue;
using Calvanex.Exam.Dal.Ef.CalvanexDb;
using Calvanex.Exam.Services;
using Calvanex.Exam.Domain.Implementations;
using Microsoft.EntityFrameworkCore;
using Calvanex.EventStore.Dal;
using Calvanex.Package;
using Calvanex.Package.Dtos;
using Calvanex.Package.Implementation;
using Calvanex.Exam.Logging;
using Calvanex.EventStore;
using Calvanex.Exam.Messaging;
using Calvanex.Web.Controllers.Users;
using Newtonsoft.Json;
using ProtoBuf.Meta;
using System.Text.Encodings.Web;
using System.Text.RegularExpressions;

namespace Calvanex.Exam
{
    public class Startup
    {
        /// <summary>
        /// Created from the factory after log4net is added. It is also registered as a singleton
        /// ILogger, so other services share this same logger.
        /// </summary>
        private readonly ILogger _log;
        
        private readonly IConfiguration _configuration;
        

        public Startup(IConfiguration configuration, ILoggerFactory loggerFactory)
        {
            _configuration = configuration;

            loggerFactory.AddLog4Net();

            _log = loggerFactory.CreateLogger("calvanex-exam");
        }
        

        public void ConfigureServices(IServiceCollection services)
        {
            services.Configure<KestrelServerOptions>(_configuration.GetSection("Kestrel"));
            
            services.AddMvc(options =>
            {
                // Added as a global filter, so it runs for every controller action on both routes
                // mapped in Configure.
                options.Filters.Add<RequireWorkplaceTokenAttribute>();
            });

            var connectionString = _configuration.GetConnectionString(Consts.DefaultConnection);
            // The environment password override is applied once here, and the result is shared by
            // all four database contexts below.
            var calvanexConnection = PostgreSQLConnectionService.GetModifiedConnectionString(connectionString);

            // Each value falls back to its default when the key is absent. The consumer wait sets
            // the pause EventStoreConsumerRunner takes before each drain of the journal.
            var examConfiguration = new DefaultExamConfiguration
            (
                _configuration.GetValue<string>(Consts.CourseDirectoryPath, Consts.CourseDirectoryPathDefault),
                _configuration.GetValue<string>("CalvanexEdiPath", "./../../modules/Calvanex/Calvanex.edi"),
                _configuration.GetValue<string>("CalvanexAatPath", "./../../modules/Calvanex/Calvanex.aat"),
                _configuration.GetValue<int>(Consts.EventStoreConsumerWaitMilliseconds, Consts.EventStoreConsumerWaitMillisecondsDefault),
                _configuration.GetValue<int>(Consts.EventStoreProducerWaitMilliseconds, Consts.EventStoreProducerWaitMillisecondsDefault)
            );
            

            services.AddSingleton<IExamConfiguration>(examConfiguration);
            
            // Pooled contexts are reset and reused instead of being created per scope, and the
            // pool keeps at most 1024 instances. This registration also supplies the
            // DbContextOptions that EventStoreConsumerRunner and Configure resolve directly to
            // build contexts outside the pool.
            services
                .AddDbContextPool<CalvanexExamLocalDbContext>
                (
                    options => options.UseNpgsql(calvanexConnection),
                    1024
                );
            
            services
                .AddDbContextPool<CalvanexCatalogueDbContext>(
                    options => options.UseNpgsql(calvanexConnection),
                    1024
                );

            services
                .AddDbContextPool<CalvanexEventStoreDbContext>(
                    options => options.UseNpgsql(calvanexConnection),
                    1024
                );

            // This context is not pooled: both the context and its options are scoped, so each
            // scope gets a new instance.
            services
                .AddDbContext<CalvanexNodeDbContext>(
                    options => options.UseNpgsql(calvanexConnection),
                    ServiceLifetime.Scoped,
                    ServiceLifetime.Scoped
                );
            

            // The open generic registration lets any IRepository<TEntity, TKey> resolve to
            // Repository with the same type arguments.
            services.AddTransient(typeof(IRepository<,>), typeof(Repository<,>));
            services.AddTransient<ILmsContextRepository, LmsContextRepository>();
            services.AddTransient<IDefaultNodeCSSStyleRepository, DefaultNodeCSSStyleRepository>();
            services.AddTransient<IAttemptFactory, AttemptFactory>();
            services.AddTransient<ICourseRepository, CourseRepository>();
            services.AddTransient<IEventRepository, EventRepository>();
            services.AddTransient<ITicketGenerator, TicketGenerator>();
            services.AddTransient<IProfileRepository, ProfileRepository>();
            services.AddTransient<INodeRepository, NodeRepository>();
            services.AddTransient<IProxyServerSettingsRepository, DefaultProxyServerSettingsRepository>();
            services.AddTransient<IProfileFinalizer, ProfileFinalizer>();
            services.AddTransient<ICourseService, CourseService>();
            services.AddTransient<IExamSettingsRepository, ExamSettingsRepository>();
            services.AddTransient<IGroupRepository, GroupRepository>();
            services.AddTransient<IAttemptRepository, AttemptRepository>();
            services.AddTransient<IQuestionImagesRepository, QuestionImagesRepository>();
            services.AddTransient<IDistributionInfoProvider, DistributionInfoProvider>();
            services.AddTransient<ICachedCourseProvider, CachedCourseProvider>();
            services.AddTransient<IAnswerShuffler, AnswerShuffler>();
            services.AddTransient<CalvanexExamLocalDbInitializer>();
            services.AddTransient<EmployeeActivity>();
            services.AddTransient<IActivationKeyRepository, ActivationKeyRepository>();
            services.AddTransient<IActivationProvider, ActivationProvider>();

            services.AddSingleton<ICoursePathProvider, CoursePathProvider>();
            services.AddSingleton<ICalvanexEdiPathProvider, CalvanexEdiPathProvider>();
            services.AddSingleton<ICalvanexAatPathProvider, CalvanexAatPathProvider>();
            services.AddSingleton<IVersionProvider, VersionProvider>();
            services.AddSingleton<IFileExtensionContentTypeProvider, DefaultFileExtensionContentTypeProvider>();
            services.AddSingleton(_log);
            services.AddSingleton<ILoggerBatch, LoggerBatch>();
            // One runner instance lives for the whole application. The container disposes it at
            // shutdown, and its Dispose cancels the consume loop started in Configure.
            services.AddSingleton<IEventStoreConsumerRunner, EventStoreConsumerRunner>();
            services.AddSingleton<IEventStoreProducerRunner, EventStoreProducerRunner>();
            services.AddTransient<IManualEventStoreProducer, DefaultManualEventStoreProducer>();
            // The factory resolves its two providers once, when the checker is first requested.
            // The transient distribution provider is therefore created just once for the checker's
            // lifetime.
            services.AddSingleton<IExclusiveActivationChecker>(c => new ExclusiveActivationCheckerBasedOnAatFile(new AatCryptoProvider(), c.GetService<IDistributionInfoProvider>(), c.GetService<ICalvanexAatPathProvider>()));

            // Registers each type with protobuf-net's default model, with default behaviour
            // applied. CompileInPlace then builds the serializers up front, so these registrations
            // must come before any of these types is serialized.
            RuntimeTypeModel.Default.Add(typeof(CourseArea), true);
            RuntimeTypeModel.Default.Add(typeof(UniqueObject), true);
            RuntimeTypeModel.Default.Add(typeof(CourseAreaReference), true);
            RuntimeTypeModel.Default.Add(typeof(CourseInfo), true);
            RuntimeTypeModel.Default.Add(typeof(TicketsInfo), true);
            RuntimeTypeModel.Default.Add(typeof(PackageMember), true);
            RuntimeTypeModel.Default.Add(typeof(PackageDirectory), true);
            RuntimeTypeModel.Default.Add(typeof(PackageFile), true);
            RuntimeTypeModel.Default.Add(typeof(CourseQuestion), true);
            RuntimeTypeModel.Default.Add(typeof(CourseQuestionAnswer), true);
            RuntimeTypeModel.Default.CompileInPlace();
        }
        
        public void Configure(IApplicationBuilder app, IWebHostEnvironment env)
        {
            // The switch keeps Npgsql's legacy DateTime-to-timestamp mapping. It must be set
            // before the first database access, which is why it comes before the initializer.
            AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
            
            // A scope is needed because the contexts and repositories used here are scoped or
            // transient. Disposing it releases them once startup work ends, while the singletons
            // resolved inside live on.
            using (var scope = app.ApplicationServices.GetRequiredService<IServiceScopeFactory>().CreateScope())
            {
                var initializer = scope.ServiceProvider.GetRequiredService<CalvanexExamLocalDbInitializer>();
                // Blocking here makes the local database ready before the reads below start. A
                // failure surfaces as an AggregateException and stops Configure.
                initializer.InitializeIfNeededAsync().Wait();

                var catalogueOptions = scope.ServiceProvider.GetRequiredService<DbContextOptions<CalvanexCatalogueDbContext>>();

                var proxySettingsRepository = scope.ServiceProvider.GetRequiredService<IProxyServerSettingsRepository>();
                // These calls start their tasks without awaiting, so the five loads up to the
                // WaitAll run concurrently.
                var proxySettings = proxySettingsRepository.GetAsync();

                var cssStyleRepository = scope.ServiceProvider.GetRequiredService<IDefaultNodeCSSStyleRepository>();
                var cssStyle = cssStyleRepository.GetAsync();

                var activationInfoProvider = scope.ServiceProvider.GetRequiredService<IActivationProvider>();
                var activationInfo = activationInfoProvider.GetAsync();


                var materialBranchAreaProvider = MaterialBranchAreaProvider.InitAsync(catalogueOptions);
                
                var eventQueueSequence = EventQueueSequence.InitAsync(scope.ServiceProvider.GetRequiredService<IEventRepository>());

                // Waits for all five loads. If any of them faults, WaitAll throws an
                // AggregateException holding every failure, and GlobalState is left unset.
                Task.WaitAll(proxySettings, cssStyle, materialBranchAreaProvider, eventQueueSequence, activationInfo);

                GlobalState.ProxyServerSettings = proxySettings.Result;
                GlobalState.CSSStyle = cssStyle.Result;
                GlobalState.ActivationInfo = activationInfo.Result;
            
                GlobalState.Version = scope.ServiceProvider.GetRequiredService<IVersionProvider>().Get();

                // Both runners are singletons, so they outlive this scope even though they are
                // resolved from it.
                var consumer = scope.ServiceProvider.GetRequiredService<IEventStoreConsumerRunner>();
                var producer = scope.ServiceProvider.GetRequiredService<IEventStoreProducerRunner>();
                // The returned tasks are neither stored nor awaited, so Configure goes on without
                // waiting for either loop. The consumer loop runs until its runner is disposed.
                Task.Factory.StartNew(
                    () => consumer.RunAsync(),
                    System.Threading.CancellationToken.None,
                    TaskCreationOptions.LongRunning,
                    TaskScheduler.Default);
                Task.Factory.StartNew(
                    () => producer.RunAsync(),
                    System.Threading.CancellationToken.None,
                    TaskCreationOptions.LongRunning,
                    TaskScheduler.Default);
            }

            // Files come from the Content folder under the process's current directory, not the
            // content root, and are served at /Content.
            app.UseStaticFiles(new StaticFileOptions
            {
                FileProvider = new PhysicalFileProvider(Path.Combine(Directory.GetCurrentDirectory(), "Content")),
                RequestPath = "/Content"
            });
            // Runs for requests whose later middleware throws. It answers with JSONP when a valid
            // callback is given; otherwise it replies with status 500 and the exception message as
            // plain text.
            app.UseExceptionHandler(builder =>
            {
                builder.Run(async context =>
                {
                    var exceptionHandlerPathFeature = context.Features.Get<IExceptionHandlerFeature>();

                    if (exceptionHandlerPathFeature is null)
                        return;

                    _log.LogError($"Unhandled exception while processing {context.Request.Method} {context.Request.Path}{context.Request.QueryString}: [{exceptionHandlerPathFeature.Error}].");
                    
                    var callbackQueryParameter = "";
                    StringValues parameters= new string[] {};
                    // Only the first callback value is used: for example, ?callback=a&callback=b
                    // yields "a".
                    if(context.Request.Query.TryGetValue("callback", out parameters) && parameters.Count > 0)
                    {
                        callbackQueryParameter = parameters[0];
                    }

                    // The callback is written verbatim into script, so only dotted identifiers
                    // pass. Anything else falls through to the plain 500 reply.
                    if (IsValidCallbackName(callbackQueryParameter))
                    {
                        var errorPageContent = StaticFilesController.GetErrorPageContent(exceptionHandlerPathFeature.Error.Message);
                        var body = System.Text.Encoding.UTF8.GetBytes(callbackQueryParameter + "(" + Newtonsoft.Json.JsonConvert.SerializeObject(errorPageContent) + ");");

                        // Status 200 lets the browser run the returned script, so the caller's
                        // function receives the error page content, as in "app.onError({...});".
                        context.Response.StatusCode = 200;
                        context.Response.ContentType = "application/x-javascript";
                        await context.Response.Body.WriteAsync(body, 0, body.Length);
                    }
                    else
                    {
                        context.Response.StatusCode = 500;
                        context.Response.ContentType = "text/plain";
                        await context.Response.WriteAsync(exceptionHandlerPathFeature.Error.Message);
                    }
                });
            });
            app.UseRouting();
            app.UseEndpoints(endpoints =>
            {
                endpoints.MapControllerRoute("default", "{controller}/{action}/{id?}");
                // Requests prefixed with api reach the second route: for example, /api/Foo/Bar/7
                // gives controller Foo, action Bar and id 7.
                endpoints.MapControllerRoute("api", "api/{controller}/{action}/{id?}");
            });
        }

        /// <summary>
        /// Accepts one or more identifiers joined by dots, each starting with a letter, '_' or '$'.
        /// The \A and \z anchors cover the whole string, so a trailing newline fails. For example,
        /// "app.on_error" passes while "1a", "a..b" and "a(1)" fail. Empty input is rejected before
        /// the regex runs.
        /// </summary>
        private static bool IsValidCallbackName(string callback)
        {
            return !string.IsNullOrEmpty(callback)
                && Regex.IsMatch(callback, @"\A[A-Za-z_$][A-Za-z0-9_$]*(\.[A-Za-z_$][A-Za-z0-9_$]*)*\z", RegexOptions.CultureInvariant);
        }
    }
}
