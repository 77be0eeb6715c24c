/*
 * Shape of the JSON proxy settings read from global storage; properties absent from the JSON keep
 * their defaults.
 */
namespace Calvanex.Exam.Dal.Ef.CalvanexCatalogue
{
    public class ProxyServerSettingsDto
    {
        public bool UseProxyServer { get; set; }
        public string DefaultHostname { get; set; }
        public bool DenyAccessApi { get; set; }
        public bool UseHttps { get; set; }
    }
}
