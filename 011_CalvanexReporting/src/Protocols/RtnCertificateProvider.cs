/*
 * Certificate variant that renders the base document through the Nadzor stylesheet under its own
 * report title.
 */
namespace Calvanex.Reporting.Protocols
{

    public class RtnCertificateProvider : RtnCertificateBaseProvider
    {
        public const string Guid = "124aa716-a593-4895-9178-d8e463917c82";
        public RtnCertificateProvider() : base("Protocols.Rtn.Certificate.Nadzor.xslt", ReportNames.RtnCertificateProvider) { }
    }
}
