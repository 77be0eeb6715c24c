/*
 * Reflection helpers into System.Web internals. They look up MIME types, detect whether the stock
 * virtual path provider is active, and load a web.config served by the virtual path provider into
 * the running configuration.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Web;
using System.Web.Configuration;
using System.Web.Hosting;
using System.IO;
using System.Xml;
using System.Configuration;

namespace JALNOTIX.Core.Web.Hosting {
    public static class WebHostingUtils {
        static MethodInfo _getMimeType;

        const string DEFAULT_VPP_NAME = "System.Web.Hosting.DefaultVirtualPathProvider";

        static WebHostingUtils() {
            // Looks up System.Web.MimeTypes by name, once, in the assembly that contains
            // DefaultHttpHandler. GetMimeType then invokes its static method on every call.
            var mimeTypes = Assembly
                .GetAssembly(typeof (DefaultHttpHandler))
                .GetType("System.Web.MimeTypes");

            _getMimeType = mimeTypes
                .GetMethod("GetMimeType", BindingFlags.Public | BindingFlags.Static);
        }

        public static string GetMimeType(string vpath) {
            return (string) _getMimeType.Invoke(null, new object[] {vpath});
        }

        public static bool IsDevaultVPP() {
            // Only an exact, case-sensitive match on the full type name counts; any other provider
            // type returns false.
            return HostingEnvironment
                .VirtualPathProvider
                .GetType()
                .FullName
                .Equals(DEFAULT_VPP_NAME, StringComparison.Ordinal);
        }

        public static void LoadVirtualWebConfig() {
            // Opens the file through the registered provider, so a web.config held in the package
            // is what gets read.
            using (var s = VirtualPathProvider.OpenFile("/web.config")) {
                LoadWebConfigFromStream(s);
            }
        }

        /// <summary>
        /// Из класса іHttpModule http://www.codeproject.com/KB/aspnet/HttpModuleDirectory.aspx
        /// </summary>
        internal static void LoadWebConfigFromStream(Stream s) {

            Hashtable configurations = (Hashtable) typeof (WebConfigurationManager).GetField(
                "configurations",
                BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

            // If no configuration is loaded yet, the stream is ignored. Otherwise the root entry
            // re-reads its settings from the stream through the private ReadConfigFile.
            if (configurations.Count > 0) {
                typeof (Configuration).GetMethod("ReadConfigFile", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(configurations[ "/" ], new object[] {XmlReader.Create(s), "/web.config"});
            }
        }
    }
}
