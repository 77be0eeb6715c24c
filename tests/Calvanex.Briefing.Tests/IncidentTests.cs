/*
 * Builds small PDFs in memory with iTextSharp and feeds them to EapIncidentService, with no
 * encryption, to produce an .eap package in the incidents folder. The package is then opened with
 * EapIncidentLoader to check its name, its page count and that a page is stored as a PNG picture.
 * Input that is not a PDF must throw and leave no package file behind.
 */
using System;
using System.IO;
using System.Linq;
using Calvanex.Briefing.Incidents;
using Calvanex.Courses.Security;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Xunit;

namespace Calvanex.Briefing.Tests
{
    /// <summary>
    /// An incident made from a PDF (EapIncidentService: its pages drawn as pictures by Ghostscript,
    /// packed as an .eap package) and read back through the incident loader.
    /// </summary>
    public class IncidentTests
    {
        /// <summary>
        /// Adds one page with one paragraph for each string. CloseStream is false so closing the
        /// document leaves the stream open, and the stream is rewound for the service to read.
        /// </summary>
        private static MemoryStream Pdf(params string[] pages)
        {
            var stream = new MemoryStream();
            var document = new Document(PageSize.A4);
            var writer = PdfWriter.GetInstance(document, stream);
            writer.CloseStream = false;
            document.Open();
            foreach (var page in pages)
            {
                document.NewPage();
                document.Add(new Paragraph(page));
            }
            document.Close();
            stream.Seek(0, SeekOrigin.Begin);
            return stream;
        }

        /// <summary>
        /// Ensure runs before BriefingPaths is used, so the incidents folder lies under this run's
        /// root. A GUID file name keeps packages apart.
        /// </summary>
        private static string Destination()
        {
            Installation.Ensure();
            Directory.CreateDirectory(BriefingPaths.Incidents);
            return Path.Combine(BriefingPaths.Incidents, Guid.NewGuid().ToString("N") + ".eap");
        }

        [Fact]
        public void Incident_MadeFromAPdf_HoldsAPictureOfEachPage()
        {
            var destination = Destination();
            using (var pdf = Pdf("What happened", "What to do"))
                Assert.Equal("Fall from height", new EapIncidentService(new NoEncryptionCryptoService()).Create(pdf, destination, "Fall from height").Name);

            using (var incident = new EapIncidentLoader().Load(destination))
            {
                Assert.Equal("Fall from height", incident.IncidentInfo.Name);
                Assert.Equal(2, incident.Pages.Length);
                // "/pages/2" is the second page's file inside the package.
                using (var page = incident.IncidentDirectory.GetFile("/pages/2").Open())
                {
                    var signature = new byte[4];
                    page.Read(signature, 0, 4);
                    // These four bytes are the start of the PNG file signature, so the page was
                    // stored as a PNG picture.
                    Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, signature);
                }
            }
        }

        [Fact]
        public void Incident_FromAFileThatIsNoPdf_FailsAndLeavesNoPackage()
        {
            var destination = Destination();
            using (var notPdf = new MemoryStream(System.Text.Encoding.UTF8.GetBytes("not a pdf")))
                Assert.ThrowsAny<Exception>(() => new EapIncidentService(new NoEncryptionCryptoService()).Create(notPdf, destination, "Broken"));
            // The failed Create must not leave a partial package at the destination.
            Assert.False(File.Exists(destination));
        }
    }
}
