/*
 * Pairs an XML element with the OrlRow it belongs to.
 */
namespace Calvanex.Reporting.Orl
{
    public class PresentingRow
    {
        public System.Xml.Linq.XElement Element { get; set; }
        public OrlRow Row { get; set; }
    }
}
