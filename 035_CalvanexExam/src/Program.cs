/*
 * Starts a Kestrel web host with Startup, reading the listen URLs from the URLS key of an optional
 * appsettings.json in the current directory.
 */
using System.IO;
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;

namespace Calvanex.Exam
{
    public class Program
    {
        public static void Main(string[] args)
        {
            var configuration = new ConfigurationBuilder()
                .SetBasePath(Directory.GetCurrentDirectory())
                .AddJsonFile("appsettings.json", optional: true)
                .Build();

            // With no appsettings.json or no URLS entry, the indexer returns null, and that null
            // is passed to UseUrls.
            CreateWebHostBuilder(args, configuration[Consts.Urls]).Build()
                .Run();
        }

        public static IWebHostBuilder CreateWebHostBuilder(string[] args, string urls) =>
            WebHost
                .CreateDefaultBuilder(args)
                .UseUrls(urls)
                .UseKestrel()
                .UseStartup<Startup>();
    }
}
