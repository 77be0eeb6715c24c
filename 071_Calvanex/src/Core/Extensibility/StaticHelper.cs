using System;
using System.Web.Mvc;

namespace Calvanex.Core.Extensibility
{
    /// <summary>
    /// Addresses of the program's static content.
    /// </summary>
    public static class StaticHelper
    {
        /// <summary>
        /// The executing module's assembly version, read once, as the script and stylesheet extensions read it.
        /// </summary>
        static readonly string _version = JALNOTIX.Core.PContext.ExecutingModule.Context.Assembly.GetName().Version.ToString();

        /// <summary>
        /// The address of a content file stamped with the program's version as the script and stylesheet
        /// extensions stamp theirs (~/Content/Images/logo.gif gives /Content/Images/logo__&lt;version&gt;.gif),
        /// after the given prefix (the address the program is reached at, e.g. from an LMS package) when one is given.
        /// </summary>
        public static string VersionSuffixedContent(UrlHelper url, string contentPath, string prefix)
        {
            string suffixed = null;
            int index = contentPath.LastIndexOf('.');
            if (index > contentPath.LastIndexOf('/'))
                suffixed = string.Format("{0}__{1}{2}", contentPath.Substring(0, index), _version, contentPath.Substring(index));

            var content = url.Content(suffixed ?? contentPath);
            if (string.IsNullOrEmpty(prefix))
                return content;
            return prefix.TrimEnd('/') + content;
        }
    }
}
