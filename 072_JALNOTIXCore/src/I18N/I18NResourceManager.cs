using System;
using System.Globalization;
using System.Resources;

namespace JALNOTIX.Core.I18N
{
    /// <summary>
    /// Reads a resource class's strings from the module's localization assembly for the culture
    /// (modules/&lt;name&gt;/&lt;name&gt;.local_I18N[.culture].dll) when there is one, else from the
    /// class's own assembly.
    /// </summary>
    public class I18NResourceManager : ResourceManager
    {
        public I18NResourceManager(Type resourceSource)
            : base(resourceSource)
        {
        }

        protected override ResourceSet InternalGetResourceSet(CultureInfo culture, bool createIfNotExists, bool tryParents)
        {
            var localization = Assemblies.GetI18NAssemblyFor(MainAssembly, culture);
            var stream = localization == null || localization == MainAssembly ? null : localization.GetManifestResourceStream(BaseNameField + ".resources");
            return stream != null ? new ResourceSet(stream) : base.InternalGetResourceSet(culture, createIfNotExists, tryParents);
        }
    }
}
