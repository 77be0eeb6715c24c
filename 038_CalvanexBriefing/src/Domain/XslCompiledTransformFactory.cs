/*
 * Compiles an XSLT stylesheet read from a stream into a reusable transform.
 */
using System.IO;
using System.Xml;
using System.Xml.Xsl;

namespace Calvanex.Briefing.Domain
{
    public class XslCompiledTransformFactory
    {
        /// <summary>
        /// XmlReader.Create leaves CloseInput false by default, so disposing the reader leaves the
        /// stream open, and closing it stays with the caller.
        /// </summary>
        public static XslCompiledTransform CreateFromStream(Stream stream)
        {
            using(var reader = XmlReader.Create(stream))
            {
                try
                {
                    var result = new XslCompiledTransform();
                    result.Load(reader);
                    return result;
                }
                catch (System.Exception)
                {
                    throw;
                }
            }
        }
    }
}
