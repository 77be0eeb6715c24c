using System.IO;
using JALNOTIX.Core;

namespace Calvanex.Briefing.Domain
{
    /// <summary>
    /// Stores an uploaded XSLT template under the installation root and makes the entity that names it.
    /// </summary>
    public abstract class TemplateManager<T> : ITemplateManager<T>
    {
        public T AddNewTemplate(Stream stream, string name)
        {
            var templatePath = GenerateTemplatePath();
            var fullPath = Path.Combine(PlatformPaths.Default.Root, templatePath);
            Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
            using (var file = File.Create(fullPath))
            {
                stream.CopyTo(file);
            }

            return CreateEntity(name, Path.GetFileName(templatePath));
        }

        protected abstract string GenerateTemplatePath();

        protected abstract T CreateEntity(string name, string fileName);
    }
}
