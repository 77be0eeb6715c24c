/*
 * Builds and runs the Sink host. It reads its settings once into a DefaultSinkConfiguration,
 * registers the event store context, the services and the journal consumer, then serves
 * controllers until the host stops. The consumer runs as a hosted service alongside the web
 * endpoints.
 */
using Microsoft.EntityFrameworkCore;
using Calvanex.EventStore;
using Calvanex.EventStore.Dal;
using Calvanex.Sink.BackgroundServices;
using Calvanex.Sink.Configuration;
using Calvanex.Sink.Domain;
using Calvanex.Sink.Domain.Implementations;
using Calvanex.Sink.Logging;
using Calvanex.Sink.Messaging;
using Consts = Calvanex.Sink.Configuration.Consts;

// Must be set before Npgsql is first used. It keeps Npgsql's legacy handling of DateTime and
// timestamp columns.
AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);

var builder = WebApplication.CreateBuilder(args);
// The log4net logger is built before the container so that the same instance can be registered as
// a singleton.
var loggerFactory = new LoggerFactory();
loggerFactory.AddLog4Net();
var log = loggerFactory.CreateLogger("calvanex-sink");

// Each setting falls back to its default in Consts when the key is missing. The instance holds the
// values read at start.
var configuration = new DefaultSinkConfiguration(
    builder.Configuration.GetValue(Consts.ProxyAddress, Consts.ProxyAddressDefault),
    builder.Configuration.GetValue(Consts.BypassProxyOnLocal, Consts.BypassProxyOnLocalDefault),
    builder.Configuration.GetValue(Consts.ProxyLogin, Consts.ProxyLoginDefault),
    builder.Configuration.GetValue(Consts.ProxyPassword, Consts.ProxyPasswordDefault),
    builder.Configuration.GetValue(Consts.DoNotShowLogo, Consts.DoNotShowLogoDefault),
    builder.Configuration.GetValue(Consts.SendEmailFrom, Consts.SendEmailFromDefault),
    builder.Configuration.GetValue(Consts.EventStoreConsumerWaitMilliseconds, Consts.EventStoreConsumerWaitMillisecondsDefault),
    builder.Configuration.GetValue(Consts.AutoDetectSystemProxyServer, Consts.AutoDetectSystemProxyServerDefault));

builder.Services.AddControllers();
builder.Services.Configure<Microsoft.AspNetCore.Server.Kestrel.Core.KestrelServerOptions>(builder.Configuration.GetSection("Kestrel"));
// Besides the pool, this registers the DbContextOptions that the consumer resolves to build its
// own context.
builder.Services.AddDbContextPool<CalvanexEventStoreDbContext>(options =>
    options.UseNpgsql(builder.Configuration.GetConnectionString(Consts.DefaultConnection)));

builder.Services.AddSingleton(log);
builder.Services.AddSingleton<ILoggerBatch, LoggerBatch>();
builder.Services.AddSingleton<ISinkConfiguration>(configuration);
builder.Services.AddSingleton<IWebProxyFactory, DefaultWebProxyFactory>();
builder.Services.AddSingleton<INotificationServiceFactory, DefaultNotificationServiceFactory>();
builder.Services.AddSingleton<IHttpFileService, HttpFileService>();
builder.Services.AddSingleton<IPushRosMinTrudService, DefaultPushRosMinTrudService>();
builder.Services.AddSingleton<IPullRosMinTrudService, DefaultPullRosMinTrudService>();
builder.Services.AddTransient<IEventStoreProducer, DefaultEventStoreProducer>();
builder.Services.AddTransient<IManualEventStoreProducer, DefaultManualEventStoreProducer>();
builder.Services.AddTransient<ISinkConfigurationChangeService, DefaultSinkConfigurationChangeService>();
// Transient, so each outer pass of the consumer gets a new reducer with new producers from its
// scope.
builder.Services.AddTransient<IEventStoreReducer, DefaultEventStoreReducer>();
builder.Services.AddHostedService<EventStoreConsumerBackgroundService>();

var app = builder.Build();
app.MapControllers();
app.Run();
