/*
 * Reads the activationMoment attribute of an XML element as an ActivationMoment value.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace JALNOTIX.Core.Initialization
{
    public static class ParseHelper
    {
        #region Method(s)

        public static ActivationMoment GetActivationMoment(XElement element)
        {
            ActivationMoment value;
            // Parsing ignores case, so "startup" and "Startup" give the same value; a missing
            // attribute yields null, which fails to parse.
            bool parsed =
                Enum.TryParse
                (
                    element
                        .Attributes(XName.Get("activationMoment"))
                        .Select(a => a.Value)
                        .FirstOrDefault(),
                    true,
                    out value
                );

            if (!parsed)
            {
                // Unparsable or absent values fall back to Demand.
                value = ActivationMoment.Demand;
            }

            return (value);
        }

        #endregion Method(s)
    }
}
