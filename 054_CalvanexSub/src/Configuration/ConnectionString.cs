/*
 * Holds the default connection string as a settable property.
 */
namespace Calvanex.Sub.Configuration {
    public class ConnectionString {
        public string DefaultConnection { get; set; }
    }
}
