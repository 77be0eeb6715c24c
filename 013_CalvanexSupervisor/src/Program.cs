/*
 * Entry point that validates the --jalnotix-sdk-path argument, makes that directory the process
 * working directory, and runs a Kestrel web host built from Startup. The previous working
 * directory is saved in CurrentDirectory first, because Config.json and Startup's log4net.config
 * are read from there. Relative paths resolved later, such as the logs directory, point into the
 * SDK directory.
 */
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;

namespace Calvanex.Supervisor
{
    public class Program
    {
        /// <summary>
        /// Set only by Main, before the host is built, and read by Startup's constructor.
        /// </summary>
        public static string CurrentDirectory { get; set; }

        /// <summary>
        /// Requires --jalnotix-sdk-path followed by an existing directory. Otherwise it prints a
        /// message and returns without starting the host.
        /// </summary>
        public static void Main(string[] args)
        {
            if (args is null || args.Any() == false)
            {
                System.Console.WriteLine("You have to define path to directory of jalnotix sdk by using --jalnotix-sdk-path param.");
                return;
            }

            string jalnotixSdkDirectory = string.Empty;
            // Any argument containing the flag matches, and the last match followed by another
            // argument wins. For "--jalnotix-sdk-path C:\sdk" the result is "C:\sdk". A flag given
            // as the final argument is ignored.
            for( int i = 0; i < args.Length; i++)
            {
                if( args[i].Contains("--jalnotix-sdk-path") && i+1 != args.Length)
                {
                    jalnotixSdkDirectory = args[i + 1];
                }
            }

            if( string.IsNullOrWhiteSpace(jalnotixSdkDirectory))
            {
                System.Console.WriteLine("You have to define path to directory of jalnotix sdk by using --jalnotix-sdk-path param.");
                return;
            }

            if (Directory.Exists(jalnotixSdkDirectory) == false)
            {
                System.Console.WriteLine("Jalnotix sdk directory path [" + jalnotixSdkDirectory + "] from --jalnotix-sdk-path doesn't exist.");
                return;
            }
            
            CurrentDirectory = Directory.GetCurrentDirectory();
            // This must come after CurrentDirectory is saved, or the original location would be
            // lost.
            Directory.SetCurrentDirectory(jalnotixSdkDirectory);

            // Config.json is optional, so when it is absent every setting falls back to its
            // default.
            IConfigurationRoot config = new ConfigurationBuilder()
                .SetBasePath(CurrentDirectory) 
                .AddJsonFile("Config.json", optional: true)
                .Build();
            
            // The event store (003) writes local DateTime values, as in the other services.
            System.AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);

            IHost host = new HostBuilder()
                .ConfigureWebHostDefaults(builder => builder
                    .UseConfiguration(config)
                    .UseKestrel()
                    .UseStartup<Startup>())
                .Build();

            host.Run();
        }
    }
}
