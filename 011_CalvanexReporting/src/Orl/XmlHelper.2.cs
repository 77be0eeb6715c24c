/*
 * SpreadsheetML row helpers used when emitting expanded foreach rows: setting automatic row
 * height, removing position and namespace attributes, and testing whether a row holds any visible
 * text.
 */
using System;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;

namespace Calvanex.Reporting.Orl
{
    class XmlHelper
    {
        /// <summary>
        /// Sets ss:AutoFitHeight to "1", adding the attribute when the row lacks it.
        /// </summary>
        public static XElement SetAutoFitHeightAttribute(XElement row)
        {
            var autoFit = row.Attribute(XName.Get("AutoFitHeight", "urn:schemas-microsoft-com:office:spreadsheet"));
            if (autoFit != null)
                autoFit.SetValue("1");
            else
                row.Add(new XAttribute(XName.Get("AutoFitHeight", "urn:schemas-microsoft-com:office:spreadsheet"), "1"));

            return row;
        }

        /// <summary>
        /// Removes ss:Index so repeated copies do not carry the template row's explicit index.
        /// </summary>
        public static XElement RemoveRowAttributes(XElement row)
        {
            var attr = row.Attribute(XName.Get("Index", "urn:schemas-microsoft-com:office:spreadsheet"));
            if (attr != null)
                attr.Remove();

            // Removes default-namespace declarations, attributes named "xmlns", from the row and
            // all descendants.
            var nsAttr = row.DescendantsAndSelf().Attributes(XName.Get("xmlns"));
            if (nsAttr != null)
                nsAttr.Remove();

            return row;
        }

        /// <summary>
        /// True when any Cell/Data element of the row has a text node with non-whitespace content.
        /// </summary>
        public static bool RowHasData(XElement row)
        {
            return row.Elements(XName.Get("Cell", "urn:schemas-microsoft-com:office:spreadsheet")).Elements(XName.Get("Data", "urn:schemas-microsoft-com:office:spreadsheet")).Nodes().OfType<XText>().Any(n => !String.IsNullOrWhiteSpace(n.Value));
        }
    }
}
