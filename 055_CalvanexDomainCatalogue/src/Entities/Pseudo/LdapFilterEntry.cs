/*
 * Holds one key and value string pair.
 */
using System;

namespace Calvanex.Domain.Catalogue.Entities.Pseudo
{
    public class LdapFilterEntry
    {
        public String Key { get; set; }

        public String Value { get; set; }
    }
}
