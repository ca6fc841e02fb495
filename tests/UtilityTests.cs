/*
 * Checks helpers that need no gateway: IUD generation and its check character, insertion of that
 * code into a ClinicalDocument, PEM export, and the XML signature tags. It also checks how gateway
 * addresses are resolved from the ASL code and the current directory.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Xml;
using Elvetia.Lanvedor.Services;
using Xunit;

// Several tests move the process's current directory, which the library reads.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Elvetia.Lanvedor.Services.Tests
{
    public class UtilityTests
    {
        [Fact]
        public void GetIUD_GivesSixteenCharsWithValidCheckChar()
        {
            // A seven-digit operator code yields a 16-character code whose check character makes
            // checkValidity true.
            string iud = new LanvedorPDS().GetIUD("1234567");
            Assert.Equal(16, iud.Length);
            Assert.True(GestioneIUD.checkValidity(iud));
            // Replacing the fourth character with a different letter (b when it is a, otherwise a)
            // must break the check.
            char altro = iud[3] == 'a' ? 'b' : 'a';
            Assert.False(GestioneIUD.checkValidity(iud.Substring(0, 3) + altro + iud.Substring(4)));
            // An operator code with a non-digit is rejected with FormatException.
            Assert.Throws<FormatException>(() => new LanvedorPDS().GetIUD("12a4"));
            // An operator code past 61^7 makes the code longer; a code under 16 characters is not valid.
            Assert.Equal(17, new LanvedorPDS().GetIUD("99999999999999").Length);
            // Dropping the 15th character leaves 15 characters, which fails the check.
            Assert.False(GestioneIUD.checkValidity(iud.Substring(0, 14) + iud[15]));
        }

        [Fact]
        public void InserisciIUD_PutsIdAfterTemplateId()
        {
            string path = Path.GetTempFileName();
            // A minimal document in the HL7 v3 namespace with typeId, templateId and code, so
            // there is a single place to insert the id.
            File.WriteAllText(path, "<ClinicalDocument xmlns=\"urn:hl7-org:v3\"><typeId/><templateId root=\"t\"/><code/></ClinicalDocument>");
            Utility.InserisciIUD(path, "1234567");
            var xd = new XmlDocument();
            xd.Load(path);
            // The new id must sit directly after templateId and carry the document's namespace
            // rather than none.
            var id = (XmlElement)xd.GetElementsByTagName("templateId")[0].NextSibling;
            Assert.Equal("id", id.LocalName);
            Assert.Equal("urn:hl7-org:v3", id.NamespaceURI);
            Assert.Equal("2.16.840.1.113883.2.9.4.3.6", id.GetAttribute("root"));
            Assert.True(GestioneIUD.checkValidity(id.GetAttribute("extension")));
        }

        [Fact]
        public void ExportToPEM_RoundTripsToTheSameCertificate()
        {
            var cert = new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cert", "2015fse.cer"));
            string pem = Utility.ExportToPEM(cert);
            Assert.StartsWith("-----BEGIN CERTIFICATE-----", pem);
            // Only the markers are stripped; FromBase64String skips any line breaks left in the
            // body.
            string b64 = pem.Replace("-----BEGIN CERTIFICATE-----", "").Replace("-----END CERTIFICATE-----", "");
            Assert.Equal(cert.Thumbprint, new X509Certificate2(Convert.FromBase64String(b64)).Thumbprint);
        }

        [Fact]
        public void MedirSignatureTags_IsXmlWithSigningTime()
        {
            var xd = new XmlDocument();
            xd.LoadXml(Utility.MedirSignatureTags());
            var ns = new XmlNamespaceManager(xd.NameTable);
            ns.AddNamespace("x", "http://uri.etsi.org/01903/v1.3.2#");
            string time = xd.SelectSingleNode("//x:SigningTime", ns).InnerText;
            // SigningTime must be 14 digits followed by a sign and a four-digit offset whose
            // minutes are 00.
            Assert.Matches(new Regex(@"^\d{14}[+-]\d{2}00$"), time);
        }

        [Fact]
        public void GatewayAddresses_ResolveTheAslAndSwitchToTheTestHost()
        {
            // A fresh empty directory, so no cert/FSETEST.cer exists for the first checks.
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            string prima = Environment.CurrentDirectory;
            Main.CodiceASL = "1007";
            try
            {
                Environment.CurrentDirectory = dir;
                Assert.Equal("asl7", Utility.GetAslForEndpoint("1007"));
                // The _endpointurl and _ASLX placeholders are replaced by the host and by the ASL
                // segment for 1007.
                Assert.Equal("https://health-record.example/Gw/asl7/x.svc", Utility.GetUrlEndpoint("https://_endpointurl/Gw/_ASLX/x.svc"));
                Assert.Equal("https://health-record.example/SecurityTokenServiceWS/asl7/SecurityTokenService.svc/x509", Utility.GetSecurityX509URI("1007"));
                Directory.CreateDirectory(Path.Combine(dir, "cert"));
                // Only the file's presence in the current directory matters: even an empty file
                // switches the addresses to the test host.
                File.WriteAllText(Path.Combine(dir, "cert", "FSETEST.cer"), "");
                Assert.Equal("https://test.health-record.example/Gw/asl7/x.svc", Utility.GetUrlEndpoint("https://_endpointurl/Gw/_ASLX/x.svc"));
                // Returned as a path relative to the current directory.
                Assert.Equal("cert/FSETEST.cer", Utility.GetSSLCertificate());
            }
            finally
            {
                Environment.CurrentDirectory = prima;
            }
        }
    }
}
