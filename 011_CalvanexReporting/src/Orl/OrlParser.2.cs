/*
 * Loads an Excel XML Spreadsheet document and turns the Table of its first Worksheet into an
 * OrlDomProvider, with each Row element converted by the statement factory.
 */
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Calvanex.Reporting.Orl
{
  public class OrlParser
  {
    /// <summary>
    /// Default and Ss hold the same spreadsheet namespace URI.
    /// </summary>
    internal const string Default = "urn:schemas-microsoft-com:office:spreadsheet";
    internal const string O = "urn:schemas-microsoft-com:office:office";
    internal const string X = "urn:schemas-microsoft-com:office:excel";
    internal const string Ss = "urn:schemas-microsoft-com:office:spreadsheet";
    internal const string Html = "http://www.w3.org/TR/REC-html40";

    private OrlStatementFactory _factory;

    public OrlParser()
    {
      _factory = new OrlStatementFactory();
    }

    public OrlDomProvider Parse(Stream stream)
    {
      // DTDs are skipped and no resolver is set, so external entities are never fetched while
      // loading.
      var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
      XDocument doc;
      using (var reader = XmlReader.Create(stream, settings))
      {
        doc = XDocument.Load(reader);
      }
      // Only the first Worksheet is read. A missing worksheet or table yields null instead of an
      // empty provider.
      var worksheet = doc.Root.Elements(XName.Get("Worksheet", Ss)).FirstOrDefault();
      if (worksheet == null) return null;

      var table = worksheet.Element(XName.Get("Table", Ss));
      if (table == null) return null;

      var ctx = new OrlParsingContext();
      // The Select is lazy: CreateRow runs for each Row only when the sequence is enumerated, and
      // every row shares the same context.
      var rows = table.Elements(XName.Get("Row", Ss)).Select(r => _factory.CreateRow(r, ctx));
      var dom = new OrlDomProvider(table, rows);

      return dom;
    }
  }
}
