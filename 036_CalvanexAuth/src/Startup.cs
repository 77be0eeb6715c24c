/*
 * Sets up dependency injection and the request pipeline. The constructor adds log4net and creates
 * one logger, which is registered in the container and also used by the exception handler.
 * ConfigureServices registers MVC with JSON settings, a pooled Npgsql context, repositories, LDAP
 * factories, searchers and authenticators, token signers, two configuration objects with Consts
 * fallbacks, and a hosted service. Configure blocks on database initialization and key-pair
 * loading inside a temporary scope before adding exception handling and routes, so a failure in
 * either task stops the application before it serves requests.
 */
using System;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Calvanex.Auth.Dal.Ef;
using Calvanex.Auth.Dal.Ef.Repositories;
using Calvanex.Auth.Domain;
using Calvanex.Auth.Domain.EmployeeAuthentication;
using Calvanex.Auth.Domain.EmployeeAuthentication.Implementations;
using Calvanex.Auth.Domain.Implementations;
using Calvanex.Auth.Domain.Ldap;
using Calvanex.Auth.Domain.Ldap.Factories;
using Calvanex.Auth.Domain.Ldap.Factories.Claims;
using Calvanex.Auth.Domain.Ldap.Factories.Filters;
using Calvanex.Auth.Domain.Ldap.Implementations;
using Calvanex.Auth.Domain.Ldap.Implementations.Factories;
using Calvanex.Auth.Domain.Ldap.Implementations.Factories.Claims;
using Calvanex.Auth.Domain.Ldap.Implementations.Factories.Filters;
using Calvanex.Auth.Domain.Ldap.Implementations.Services;
using Calvanex.Auth.Domain.Ldap.Implementations.Services.Authenticators;
using Calvanex.Auth.Domain.Ldap.Implementations.Services.Searchers;
using Calvanex.Auth.Domain.Ldap.Repositories;
using Calvanex.Auth.Domain.Ldap.Services;
using Calvanex.Auth.Domain.Ldap.Services.Authenticators;
using Calvanex.Auth.Domain.Ldap.Services.Searchers;
using Calvanex.Auth.Domain.ProctorEdu;
using Calvanex.Auth.Domain.ProctorEdu.Implementations;
using Calvanex.Auth.Logging;
using Calvanex.Auth.Services;

namespace Calvanex.Auth
{
    public class Startup
    {
        private readonly IConfiguration _configuration;

        private readonly ILogger _log;

        public Startup(IConfiguration configuration, ILoggerFactory loggerFactory)
        {
            _configuration = configuration;

            // The log4net provider is added before CreateLogger, so the calvanex-auth logger
            // writes through it.
            loggerFactory.AddLog4Net();

            _log = loggerFactory.CreateLogger("calvanex-auth");
        }

        public void ConfigureServices(IServiceCollection services)
        {
            services.Configure<KestrelServerOptions>(_configuration.GetSection("Kestrel"));

            services.AddMvc().AddJsonOptions(options =>
            {
                // Properties that are null are left out of JSON output instead of being written as
                // null.
                options.JsonSerializerOptions.DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull;
                // Enums are serialized as their member names rather than numbers, and requests may
                // send those names.
                options.JsonSerializerOptions.Converters.Add(new JsonStringEnumConverter());
            });

            // A missing entry yields null, which passes through when the password variable is
            // unset but makes the regex call throw when it is set.
            var calvanexAuthConnection = _configuration.GetConnectionString(Consts.DefaultConnection);
            // A non-empty VALRITIA_DB_PASSWORD environment variable replaces the password from
            // configuration. Without it, the configured string is used as is.
            var modifiedCalvanexConnection = PostgreSQLConnectionService.GetModifiedConnectionString(calvanexAuthConnection);

            // The pool reuses context instances; the options lambda captures the string computed
            // above, so the environment variable is read only once at startup.
            services.AddDbContextPool<CalvanexAuthLocalDbContext>(options => options.UseNpgsql(modifiedCalvanexConnection));

            // Transient, and resolved in Configure from a created scope rather than from the root
            // provider.
            services.AddTransient<CalvanexAuthLocalDbInitializer>();

            // Repositories are transient, so each resolution, including each one inside the
            // factories below, gets a new instance.
            services.AddTransient<ILdapAuthSchemeRepository, LdapAuthSchemeRepository>();
            services.AddTransient<ILdapUserSearchResultRecordRepository, LdapUserSearchResultRecordRepository>();

            // The generic type is inferred as ILogger, so any service asking for a plain ILogger
            // receives this calvanex-auth logger.
            services.AddSingleton(_log);

            // LoggerBatch's constructor takes ILogger and so receives the logger above; repeat
            // state lives in the LogBatch objects passed to CollectLogs, not in this shared
            // instance.
            services.AddSingleton<ILoggerBatch, LoggerBatch>();

            // Each singleton here is created once and shared by all requests and threads, so it
            // must not hold per-request state.
            services.AddSingleton<ILdapClaimsFactory, DefaultLdapClaimsFactory>();
            services.AddSingleton<ILdapAccessorFactory, DefaultLdapAccessorFactory>();
            services.AddSingleton<ILdapMemberFilterFactory, DefaultLdapMemberFilterFactory>();
            services.AddSingleton<ILdapMemberOfFilterFactory, DefaultLdapMemberOfFilterFactory>();
            services.AddSingleton<ILdapClaimsWithGroupsFactory, DefaultLdapClaimsWithGroupsFactory>();
            services.AddSingleton<ILdapLoginFilterFactory, DefaultLdapLoginFilterFactory>();
            services.AddSingleton<IUsersGroupFilterFactory, DefaultUsersGroupFilterFactory>();
            services.AddSingleton<ILdapEntryAttributesFactory, DefaultLdapEntryAttributesFactory>();
            services.AddSingleton<ILdapUserEntryBaseAttributesFactory, DefaultLdapUserEntryBaseAttributesFactory>();
            services.AddSingleton<ILdapClaimsCache, LdapClaimsCache>();
            services.AddSingleton<ILdapUsersFilterFactory, DefaultLdapUsersFilterFactory>();

            services.AddSingleton<ILdapUserClaimsFactory, DefaultLdapUserClaimsFactory>();
            services.AddSingleton<ILdapUserSearchResultRecordFactory, DefaultLdapUserSearchResultRecordFactory>();

            services.AddSingleton<IProctorEduJwtSigner, ProctorEduJwtSigner>();
            services.AddSingleton<IDistributionInfoProvider, DefaultDistributionInfoProvider>();
            services.AddSingleton<IIdentityKeyPairProvider, DefaultIdentityKeyPairProvider>();
            services.AddSingleton<IEmployeeAccessTokenSigner, DefaultEmployeeAccessTokenSigner>();

            // Settings are read once, when this singleton is first resolved. A missing key falls
            // back to its default in Consts, so a config change needs a restart.
            services.AddSingleton<IAuthConfiguration>(c => new DefaultAuthConfiguration
            (
                _configuration.GetValue<int>(Consts.RetryLdapOperationCount, Consts.DefaultRetryLdapOperationCount),
                _configuration.GetValue<int>(Consts.WatchLdapConnectionLiveIntervalInMilliseconds, Consts.DefaultWatchLdapConnectionLiveIntervalInMilliseconds),
                _configuration.GetValue<int>(Consts.MaxLdapConnectionLiveIntervalInMilliseconds, Consts.DefaultMaxLdapConnectionLiveIntervalInMilliseconds),
                _configuration.GetValue<string>(Consts.LdapAttributesObjectClassAttrName, Consts.DefaultLdapAttributesObjectClassAttrName),
                _configuration.GetValue<string>(Consts.LdapAttributesMemberOfAttrName, Consts.DefaultLdapAttributesMemberOfAttrName),
                _configuration.GetValue<string>(Consts.LdapAttributesDNAttrName, Consts.DefaultLdapAttributesDNAttrName),
                _configuration.GetValue<string>(Consts.LdapAttributesPrimaryGroupIDAttrName, Consts.DefaultLdapAttributesPrimaryGroupIDAttrName),
                _configuration.GetValue<string>(Consts.LdapAttributesObjectSidAttrName, Consts.DefaultLdapAttributesObjectSidAttrName),
                _configuration.GetValue<string>(Consts.FreeIPAAttributesDNAttrName, Consts.DefaultFreeIPAAttributesDNAttrName),
                _configuration.GetValue<string>(Consts.FreeIPAAttributesPrimaryGroupIDAttrName, Consts.DefaultFreeIPAAttributesPrimaryGroupIDAttrName),
                _configuration.GetValue<string>(Consts.FreeIPAAttributesObjectSidAttrName, Consts.DefaultFreeIPAAttributesObjectSidAttrName),
                _configuration.GetValue<string>(Consts.FreeIPAAuthObjectGuid, Consts.DefaultFreeIPAAuthObjectGuid),
                _configuration.GetValue<int>(Consts.LdapPageSize, Consts.DefaultLdapPageSize),
                _configuration.GetValue<string>(Consts.LdapAttributesMemberAttrName, Consts.DefaultLdapAttributesMemberAttrName),
                _configuration.GetValue<string>(Consts.LdapNestedGroupMembershipModifier, Consts.DefaultLdapNestedGroupMembershipModifier),
                _configuration.GetValue<int>(Consts.RemoveSearchResultsAfterHours, Consts.DefaultRemoveSearchResultsAfterHours),
                _configuration.GetValue<int>(Consts.RemoveSearchResultsTake, Consts.DefaultRemoveSearchResultsTake),
                _configuration.GetValue<int>(Consts.RemoveSearchResultsChunkSize, Consts.DefaultRemoveSearchResultsChunkSize),
                _configuration.GetValue<int>(Consts.RemoveSearchResultsDelayMilliseconds, Consts.DefaultRemoveSearchResultsDelayMilliseconds),
                _configuration.GetValue<int>(Consts.MaxUsersCountByIdFilter, Consts.DefaultMaxUsersCountByIdFilter),
                _configuration.GetValue<string>("CalvanexEdiPath", "./../../modules/Calvanex/Calvanex.edi"),
                _configuration.GetValue<int>(Consts.EmployeeAccessTokenExpirationInMinutes, Consts.DefaultEmployeeAccessTokenExpirationInMinutes)
            ));

            // Built on first resolution in the same way as IAuthConfiguration, with each missing
            // key falling back to its Consts default.
            services.AddSingleton<IProctorEduConfiguration>(c => new ProctorEduConfiguration
            (
                _configuration.GetValue<string>(Consts.ProctorEduTemplate, Consts.DefaultProctorEduTemplate),
                _configuration.GetValue<string>(Consts.ProctorEduJwtSecret, Consts.DefaultEduJwtSecret),
                _configuration.GetValue<int>(Consts.ProctorEduJwtExpirationInMinutes, Consts.DefaultProctorEduJwtExpirationInMinutes),
                _configuration.GetValue<int>(Consts.ProctorEduJwtNotBeforeAndIssuedAtMinutesAgo, Consts.DefaultProctorEduJwtNotBeforeAndIssuedAtMinutesAgo)
            ));

            // The login searcher is one shared instance, while the virtual users searcher and the
            // groups searcher are created anew on each resolution.
            services.AddSingleton<ILdapUserByLoginSearcher, DefaultLdapUserByLoginSearcher>();
            services.AddTransient<ILdapUsersVirtualSearcher, DefaultLdapUsersVirtualSearcher>();
            services.AddTransient<ILdapGroupsByLoginSearcher, DefaultLdapGroupsByLoginSearcher>();
            // The factory constructs LdapAuthenticator4ApplyScheme itself, so that type needs no
            // registration; GetService returns null for an unregistered dependency instead of
            // throwing.
            services.AddTransient<ILdapAuthSchemeApplier>(c => new DefaultLdapAuthSchemeApplier(
                c.GetService<ILdapAuthSchemeRepository>(),
                new LdapAuthenticator4ApplyScheme(c.GetService<ILdapAccessorFactory>(), c.GetService<ILdapLoginFilterFactory>())
            ));
            // A fresh DefaultScopeAuthenticator, its two LDAP authenticators and a new repository
            // are built on each resolution; both authenticators share the same singleton accessor
            // and login filter factories.
            services.AddTransient<IScopeAuthenticator>(c =>
            {
                var ldapAccessorFactory = c.GetService<ILdapAccessorFactory>();
                var ldapLoginFilterFactory = c.GetService<ILdapLoginFilterFactory>();
                var defaultLdapAuthenticator = new DefaultLdapAuthenticator(
                    ldapAccessorFactory, 
                    c.GetService<ILdapClaimsFactory>(), 
                    ldapLoginFilterFactory
                );
                var expandedLdapAuthenticator = new ExpandedLdapAuthenticator(
                    ldapAccessorFactory, 
                    ldapLoginFilterFactory, 
                    c.GetService<ILdapClaimsWithGroupsFactory>()
                );
                var ldapAuthSchemaRepository = c.GetService<ILdapAuthSchemeRepository>();
                return new DefaultScopeAuthenticator(defaultLdapAuthenticator, expandedLdapAuthenticator, ldapAuthSchemaRepository);
            });

            // The host starts this hosted service at startup and stops it at shutdown, so it lives
            // for the whole process.
            services.AddHostedService<RemoveLdapUserSearchResultRecordBackgroundService>();
        }

        public void Configure(IApplicationBuilder app, IWebHostEnvironment env)
        {
            // Npgsql reads this switch when its types are first used, so it is set before the
            // database initialization below.
            AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
            // The pooled DbContext is registered as scoped, so startup work runs inside its own
            // scope; disposing that scope releases whatever was resolved from it.
            using (var scope = app.ApplicationServices.GetRequiredService<IServiceScopeFactory>().CreateScope())
            {
                // Wait blocks until the database is initialized; a failure surfaces as an
                // AggregateException and aborts startup.
                scope.ServiceProvider.GetRequiredService<CalvanexAuthLocalDbInitializer>().InitializeIfNeededAsync().Wait();

                var distributionInfoProvider = scope.ServiceProvider.GetRequiredService<IDistributionInfoProvider>();
                // This call also blocks, with no cancellation, so the key pair is loaded before
                // any request can be handled.
                Security.LoadIdentityKeyPairAsync(distributionInfoProvider, CancellationToken.None).Wait();
            }

            // Development shows the detailed error page; every other environment uses the handler
            // below.
            if (env.IsDevelopment()) app.UseDeveloperExceptionPage();
            else
            {
                // The middleware clears the response and sets status 500 before this terminal
                // delegate runs, so the delegate only logs and writes a plain body.
                app.UseExceptionHandler(builder => builder.Run(async context =>
                {
                    var exceptionHandlerFeature = context.Features.Get<IExceptionHandlerFeature>();

                    // Without the feature, the response is left with status 500 and an empty body.
                    if (exceptionHandlerFeature == null)
                    {
                        return;
                    }

                    var request = context.Request;

                    // The interpolated Error includes the exception type, message and stack trace;
                    // QueryString keeps its leading "?" or is empty.
                    _log.LogError($"Unhandled exception while processing {request.Method} {request.Path} {request.QueryString}: [{exceptionHandlerFeature.Error}].");

                    // Clients get only this fixed text, while the exception details stay in the
                    // log.
                    await context.Response.WriteAsync("An internal server error occurred.");
                }));
            }

            app.UseRouting();

            app.UseEndpoints(endpoints =>
            {
                // With this pattern, a path like /a/b/5 selects controller a, action b and id 5;
                // actions that carry attribute routes, such as Sign, are not reachable through it.
                endpoints.MapControllerRoute(
                    name: "default",
                    pattern: "{controller}/{action}/{id?}"
                );
                // This is the same pattern behind an api/ prefix, for example /api/a/b, and the id
                // segment stays optional in both.
                endpoints.MapControllerRoute(
                    name: "api",
                    pattern: "api/{controller}/{action}/{id?}"
                );
            });
        }
    }
}
