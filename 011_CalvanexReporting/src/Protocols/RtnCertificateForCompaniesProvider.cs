/*
 * Company variant of the certificate: it reuses the base document build and only picks the
 * companies stylesheet and its report title.
 */
namespace Calvanex.Reporting.Protocols
{
    using Calvanex.I18N.Domain;

    public class RtnCertificateForCompaniesProvider : RtnCertificateBaseProvider
    {
        public const string Guid = "9d4b8e66-2999-4cca-b17d-ae204514630e";
        public RtnCertificateForCompaniesProvider() : base("Protocols.Rtn.Certificate.Companies.xslt", ReportNames.RtnCertificateForCompaniesProvider) { }
    }
}
