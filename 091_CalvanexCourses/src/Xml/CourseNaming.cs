/*
 * Renames a file path by passing each character of the file name through a case-insensitive
 * single-character map, loaded from an embedded XML resource. It then appends an underscore and
 * today's date before the extension.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Calvanex.Courses.Xml {
  public static class CourseNaming {
    private static String _today;
    private static IDictionary<string, string> _substitutions;

    static CourseNaming() {
      // Captured once at type initialisation, so a long-running process keeps the date of first
      // use.
      _today = DateTime.Today.ToString("dd.MM.yyyy");
      var stream = typeof(CourseNaming).Assembly.GetManifestResourceStream("Calvanex.Courses.Resources.Naming.xml");
      using (stream) {
        var doc = XDocument.Load(stream);
        // Duplicate "when" values, including ones differing only in case, make ToDictionary throw
        // and the type fail to initialise.
        _substitutions = doc.Root.Elements(XName.Get("map")).
          ToDictionary(k => k.Attribute(XName.Get("when")).Value, v => v.Attribute(XName.Get("then")).Value, StringComparer.OrdinalIgnoreCase);
      }
    }

    private static string Substitute(char c) {
      string result;
      return _substitutions.TryGetValue(c.ToString(), out result) ? result : c.ToString();
    }

    public static string ConvertName(string oldName) {
      string dir = Path.GetDirectoryName(oldName), ext = Path.GetExtension(oldName), name = Path.GetFileNameWithoutExtension(oldName);
      var translatedName = string.Concat(name.Select(c => Substitute(c)));
      return Path.Combine(dir, string.Format("{0}_{1}{2}", translatedName, _today, ext));
    }
  }
}
