/*
 * Holds a list of citizenship options, each pairing a name with a code; Items has no initializer
 * and starts null.
 */
using System.Collections.Generic;


namespace Calvanex.Domain.Catalogue.Entities {
    public class CitizenshipSettings {

        public List<CitizenshipOption> Items { get; set; }
    }



    public class CitizenshipOption {
        public string Name { get; set; }
        public string Code { get; set; }
    }
}
