/*
 * Serves CSS files line by line, rewriting each url(...) reference to insert the executing module
 * assembly's version before the file extension. The version is read once, in the static
 * constructor.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;

using JALNOTIX.Core;
using JALNOTIX.Core.Web.Hosting;

namespace Calvanex.Core.Web
{
    public class CssStaticFileHandler : StaticFileHandler
    {
        static readonly Regex _replaceUrl = new Regex(@"url\(\s*['""]?\s*(?<path>[^)]+?)\s*['""]?\s*\)", RegexOptions.IgnoreCase);
        private static string _version;

        static CssStaticFileHandler()
        {
            _version = PContext.ExecutingModule.Context.Assembly.GetName().Version.ToString();
        }

        static string Replacer(Match m)
        {
            string path = m.Groups["path"].ToString();
            if (path.StartsWith("data:image", StringComparison.OrdinalIgnoreCase)) return string.Format("url({0})", path);
            int dotIndex = path.LastIndexOf('.');
            if (dotIndex < 0) return string.Format("url({0})", path);
            return string.Format("url({0}__{1}.{2})", path.Substring(0, dotIndex), _version, path.Substring(dotIndex + 1));
        }

        protected override void TransmitFile(System.Web.Hosting.VirtualFile file, HttpResponse response)
        {
            if (file == null)
                throw new ArgumentNullException("file");

            using (Stream stream = file.Open())
            using (var bufferedStream = new BufferedStream(stream, 65536))
            using (var reader = new StreamReader(bufferedStream))
            {
                // Each line is written with WriteLine, so the output uses the writer's newline
                // rather than the file's own line endings.
                while (!reader.EndOfStream)
                {
                    response.Output.WriteLine(_replaceUrl.Replace(reader.ReadLine(), Replacer));
                }
                response.OutputStream.Flush();
            }
        }
    }
}
