/*
 * Configures and starts the web host. It reads stat settings with defaults and builds the
 * PostgreSQL connection string with an optional password override. It then registers the pooled
 * database context, logger, repositories, services and two background services, and initializes
 * the database before serving requests. Outside Development, unhandled exceptions are logged with
 * method, path and query and answered with a fixed message. The log4net logger created here is the
 * one injected into the controllers and LoggerBatch, separate from the host's own logging.
 */
using System.Text;
using System.Text.Json;
using Log4NetExtensions = Microsoft.Extensions.Logging.Log4NetExtensions;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.EntityFrameworkCore;
using Calvanex.Stat;
using Calvanex.Stat.BackgroundServices;
using Calvanex.Stat.Configuration;
using Calvanex.Stat.Dal.Ef;
using Calvanex.Stat.Dal.Ef.Repositories;
using Calvanex.Stat.Domain;
using Calvanex.Stat.Domain.Repositories;
using Calvanex.Stat.Domain.Services;
using Calvanex.Stat.Domain.Services.Implementations;
using Calvanex.Stat.Domain.Services.Implementations.Aggregation;
using Calvanex.Stat.Logging;
using Calvanex.Stat.Services;

// Registering the code-pages provider makes legacy code-page encodings available through
// Encoding.GetEncoding, which .NET otherwise lacks.
System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
// This switch puts Npgsql on its legacy DateTime mapping, where timestamps are not required to be
// UTC; it must be set before any Npgsql use.
AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);

var builder = WebApplication.CreateBuilder(args);
var loggerFactory = new LoggerFactory();
loggerFactory.AddLog4Net();
var log = loggerFactory.CreateLogger("calvanex-stat");

// A setting missing from configuration falls back to its default in Consts. The argument order must
// match the DefaultStatConfiguration constructor.
var defaultStatConfiguration = new DefaultStatConfiguration(
        builder.Configuration.GetValue(Consts.EmployeeActivityMaxDiffInMinutes, Consts.EmployeeActivityMaxDiffInMinutesDefault),
        builder.Configuration.GetValue(Consts.AggregationBatchSize, Consts.AggregationBatchSizeDefault),
        builder.Configuration.GetValue(Consts.AggregationDelayInMilliseconds, Consts.AggregationDelayInMillisecondsDefault), 
        builder.Configuration.GetValue(Consts.IncludeDemoMouseMovementsHeatmapsBySourceAggregationStrategy, Consts.IncludeDemoMouseMovementsHeatmapsBySourceAggregationStrategyDefault),
        builder.Configuration.GetValue(Consts.AggregationEventDelayInMilliseconds, Consts.AggregationEventDelayInMillisecondsDefault), 
        builder.Configuration.GetValue(Consts.AllowAggregation, Consts.AllowAggregationDefault),
        builder.Configuration.GetValue(Consts.RemoveAggregatedRecordsBatchSize, Consts.RemoveAggregatedRecordsBatchSizeDefault), 
        builder.Configuration.GetValue(Consts.RemoveAggregatedRecordsDelayInMilliseconds, Consts.RemoveAggregatedRecordsDelayInMillisecondsDefault), 
        builder.Configuration.GetValue(Consts.RemoveAggregatedRecordsIfWereMadeMoreThanDays, Consts.RemoveAggregatedRecordsIfWereMadeMoreThanDaysDefault), 
        builder.Configuration.GetValue(Consts.AllowRemoveAggregatedRecords, Consts.AllowRemoveAggregatedRecordsDefault),
        builder.Configuration.GetValue(Consts.RemoveAggregatedRecordsDelayInMinutes, Consts.RemoveAggregatedRecordsDelayInMinutesDefault));

// A null naming policy writes property names exactly as declared, so the lowercase success, data
// and error of the controllers' anonymous objects keep their case.
builder.Services.AddControllers().AddJsonOptions(options =>
        options.JsonSerializerOptions.PropertyNamingPolicy = null);

builder.Services.Configure<Microsoft.AspNetCore.Server.Kestrel.Core.KestrelServerOptions>(builder.Configuration.GetSection("Kestrel"));

var connectionString = builder.Configuration.GetConnectionString(Consts.DefaultConnection);
// When the password environment variable is set, it replaces or appends the Password entry before
// the pool is built.
var calvanexConnection = PostgreSQLConnectionService.GetModifiedConnectionString(connectionString);

// Pooled contexts are reused across requests, with up to 1024 kept in the pool.
builder.Services.AddDbContextPool<CalvanexStatLocalDbContext>(options =>
    options.UseNpgsql(calvanexConnection), 1024);

// This instance satisfies each injected constructor parameter of the non-generic ILogger type.
builder.Services.AddSingleton(log);
// LoggerBatch is a singleton; each LogBatch it works on is supplied by the caller.
builder.Services.AddSingleton<ILoggerBatch, LoggerBatch>();
builder.Services.AddSingleton<IStatConfiguration>(defaultStatConfiguration);
// Repositories and services are transient, so each resolution creates a new instance.
builder.Services.AddTransient<IAddUserActivityTrackRecordRepository, DefaultAddUserActivityTrackRecordRepository>();
builder.Services.AddTransient<IRemoveUserActivityTrackRecordRepository, DefaultRemoveUserActivityTrackRecordRepository>();
builder.Services.AddTransient<IDemoMouseMovementsHeatmapsBySourceRepository, DefaultDemoMouseMovementsHeatmapsBySourceRepository>();
builder.Services.AddTransient<IUserActivityTrackRecordAggregationRepository, DefaultUserActivityTrackRecordAggregationRepository>();
builder.Services.AddTransient<IUserActivityTrackRecordAggregator, DefaultUserActivityTrackRecordAggregator>();
builder.Services.AddTransient<IAggregationStrategyFactory, DefaultAggregationStrategyFactory>();
builder.Services.AddTransient<IFetchEmployeeActivityByCoursesRepository, DefaultFetchEmployeeActivityByCoursesRepository>();
builder.Services.AddTransient<IFetchEmployeeActivityByCoursesWithIntervalRepository, DefaultFetchEmployeeActivityByCoursesWithIntervalRepository>();
builder.Services.AddTransient<IFetchEmployeeActivityByTopicsRepository, DefaultFetchEmployeeActivityByTopicsRepository>();
builder.Services.AddTransient<IRemoveAggregatedUserActivityRecordsService, DefaultRemoveAggregatedUserActivityRecordsService>();
builder.Services.AddTransient<IAggregatedUserActivityRecordRepository, DefaultAggregatedUserActivityRecordRepository>();
builder.Services.AddTransient<CalvanexStatLocalDbInitializer>();
builder.Services.AddTransient<IFetchLastVersionCoursesRepository, DefaultFetchLastVersionCoursesRepository>();
builder.Services.AddTransient<IFetchEmployeeAggregatedActivityByCoursesRepository, DefaultFetchEmployeeAggregatedActivityByCoursesRepository>();
// Hosted services start in app.Run, so both start only after the database initialization below has
// finished.
builder.Services.AddHostedService<UserActivityTrackRecordAggregationBackgroundService>();
builder.Services.AddHostedService<RemoveAggregatedUserActivityRecordsBackgroundService>();

var app = builder.Build();

// A scope is needed because the initializer is resolved outside any request; disposing the scope
// releases the scoped services it used. Startup waits for initialization, and an exception here
// stops the app before it listens.
using (var scope = app.Services.GetRequiredService<IServiceScopeFactory>().CreateScope())
{
    var initializer = scope.ServiceProvider.GetRequiredService<CalvanexStatLocalDbInitializer>();
    await initializer.InitializeIfNeededAsync();
}

// Development shows the detailed exception page; other environments use the custom handler below.
if (app.Environment.IsDevelopment())
{
    app.UseDeveloperExceptionPage();
}
else
{
    app.UseExceptionHandler(b =>
    {
        b.Run(async context =>
        {
            var exceptionFeature = context.Features.Get<IExceptionHandlerFeature>();
            // Without the feature there is no error to report, and the response is left as it is.
            if (exceptionFeature == null)
            {
                return;
            }

            var exceptionMessage = exceptionFeature.Error.ToString();
            log.LogError(
                $"Unhandled exception while processing {context.Request.Method} {context.Request.Path}{context.Request.QueryString}: [{exceptionMessage}].");

            // The full exception text is only logged; the response body carries a generic message.
            await context.Response.WriteAsync("An unexpected error occurred.");
        });
    });
}

app.UseRouting();
// This mapping also covers the [Route]-attributed controller actions, so the api/... paths resolve
// through it.
app.UseEndpoints(endpoints => { endpoints.MapDefaultControllerRoute(); });
app.Run();
