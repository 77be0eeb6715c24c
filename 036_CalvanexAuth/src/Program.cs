/*
 * Starts the web host: reads URLS from an optional appsettings.json in the current working
 * directory, then builds a default Kestrel host on those URLs with Startup as the startup class.
 */
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using System;
using System.IO;

namespace Calvanex.Auth
{
    public class Program
    {
        public static void Main(string[] args)
        {
            var appSettings = new ConfigurationBuilder()
                .SetBasePath(Directory.GetCurrentDirectory())
                .AddJsonFile($"appsettings.json", optional: true)
                .Build();
            CreateHostBuilder(args, appSettings[Consts.Urls])
                .Build()
                .Run();
        }

        private static IWebHostBuilder CreateHostBuilder(string[] args, string urls)
        {
            return WebHost.CreateDefaultBuilder(args)
                .UseUrls(urls)
                .UseKestrel(o => { o.Limits.KeepAliveTimeout = TimeSpan.FromMinutes(30); })
                .UseStartup<Startup>();
        }
    }
}
