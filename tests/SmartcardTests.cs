using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using Elvetia.Lanvedor.Services;
using Xunit;

namespace Elvetia.Lanvedor.Services.Tests
{
    // The stand-in card: card/*.p12 in the base directory, PIN 12345678 (README).
    public class SmartcardTests
    {
        const string CF = "RSSMRA70A01H501U", PIN = "12345678";
        static readonly string Base = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Loads one card file with the shared PIN; tests compare its thumbprint with what the
        /// library returns.
        /// </summary>
        internal static X509Certificate2 Carta(string nome) => new X509Certificate2(Path.Combine(Base, "card", nome + ".p12"), PIN);

        [Fact]
        public void Login_ReadsTheCardOrGivesTheErrorText()
        {
            var pds = new LanvedorPDS();
            // A random ASL code makes the log line found below belong to this call.
            string asl = Guid.NewGuid().ToString("N");
            // A wrong PIN gives non-empty error text and leaves no authentication certificate.
            Assert.NotEmpty(pds.Login(CF, asl, "00000000", null));
            Assert.Null(Main.CertificatoDiAutenticazione);
            // ReadWrite sharing lets the log be opened even if another handle is still writing to
            // it.
            using (var log = new StreamReader(new FileStream(Path.Combine(Base, "log", "LanvedorMedir.log"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                Assert.Contains("Codice ASL:   " + asl, log.ReadToEnd());

            Assert.Equal("", pds.Login(CF, "1007", PIN, null));
            Assert.Equal(CF, Main.CodiceFiscaleOperatore);
            Assert.Equal("1007", Main.CodiceASL);
            Assert.Contains("CN=" + CF, Main.CertificatoDiAutenticazione.Subject);
            // Login reads only the authentication certificate; passing true to
            // InizializzaLanvedorServices loads the signing one.
            Assert.Null(Main.CertificatoDiFirma);
            Assert.Equal("", Main.InizializzaLanvedorServices(CF, "1007", true, PIN));
            Assert.Equal(Carta("sign").Thumbprint, Main.CertificatoDiFirma.Thumbprint);
        }

        /// <summary>A host may read the card before it creates a Main: a fresh AppDomain has none.</summary>
        [Fact]
        public void InizializzaLanvedorServices_ReadsTheCardBeforeAnyMain()
        {
            // The new domain reuses the current setup but starts with unset Main statics.
            // Unloading it in finally discards it even if the assertion fails.
            AppDomain dominio = AppDomain.CreateDomain("senza Main", null, AppDomain.CurrentDomain.SetupInformation);
            try { dominio.DoCallBack(LeggiCarta); }
            finally { AppDomain.Unload(dominio); }
        }

        static void LeggiCarta() { Assert.Equal("", Main.InizializzaLanvedorServices(CF, "1007", false, PIN)); }

        [Fact]
        public void GetAuthenticationCertificate_NullBeforeLoginThenTheCards()
        {
            var pds = new LanvedorPDS();
            Assert.Null(pds.GetAuthenticationCertificate());
            pds.Login(CF, "1007", PIN, null);
            Assert.Equal(Carta("auth").Thumbprint, pds.GetAuthenticationCertificate().Thumbprint);
        }

        [Fact]
        public void GetSignatureCertificate_ReadsTheCardAgainWithTheStoredPin()
        {
            var pds = new LanvedorPDS();
            pds.Login(CF, "1007", PIN, null);
            Assert.Null(Main.CertificatoDiFirma);
            // The signing certificate is loaded on demand with the PIN kept from Login, and it
            // comes back with its private key.
            X509Certificate2 firma = pds.GetSignatureCertificate();
            Assert.Equal(Carta("sign").Thumbprint, firma.Thumbprint);
            Assert.True(firma.HasPrivateKey);
        }

        [Fact]
        public void SignDocument_PutsAValidSignatureInTheContainer()
        {
            X509Certificate2 cert = Carta("sign");
            var xd = new XmlDocument { PreserveWhitespace = true };
            // The Signature is expected inside container c, right after element a.
            xd.LoadXml(new Main().SignDocument("<doc><c><a>testo</a><b/></c></doc>", cert, "c", "a"));
            var firma = (XmlElement)xd.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0];
            Assert.Equal("a", firma.PreviousSibling.Name);
            Assert.Equal("c", firma.ParentNode.Name);

            var signed = new SignedXml(xd);
            signed.LoadXml(firma);
            // With no key given, CheckSignature uses the key information in the Signature element.
            Assert.True(signed.CheckSignature());
            // Editing the signed text must fail the check, which shows the reference covers the
            // content of a.
            xd.GetElementsByTagName("a")[0].InnerText = "cambiato";
            signed = new SignedXml(xd);
            signed.LoadXml(firma);
            Assert.False(signed.CheckSignature());
        }

        [Fact]
        public void GetCertificateWithSerialNumber_FindsItInTheUserStoreOrNull()
        {
            // Mono keeps the user's stores under $XDG_CONFIG_HOME/.mono/certs, a path it fixes at the first
            // store use: the certificate is removed again in case that was the real store.
            string prima = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            // An empty temporary directory keeps this test's store apart from the real one when
            // Mono has not yet fixed its path.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
            var cert = new X509Certificate2(Path.Combine(Base, "cert", "2015fse.cer"));
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(cert);
            try
            {
                Assert.Equal(cert.Thumbprint, Utility.GetCertificateWithSerialNumber(cert.SerialNumber).Thumbprint);
                Assert.Null(Utility.GetCertificateWithSerialNumber("0123456789"));
            }
            finally
            {
                store.Remove(cert);
                store.Close();
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", prima);
            }
        }

        [Fact]
        public void SignatureOLD_SignsThroughTheNativeSignerOrThrowsItsError()
        {
            X509Certificate2 cert = Carta("sign");
            Environment.CurrentDirectory = Base;
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<doc/>");
            // The result is a header line naming the signer, a newline, then the unchanged
            // content.
            Assert.Equal("-----FIRMATO CON: ROSSI MARIO-----\n<doc/>", SignatureOLD.SignFile(file, cert));
            Assert.Equal("-----FIRMATO CON: ROSSI MARIO-----\nciao", SignatureOLD.SignString("ciao", cert));
            // A missing file becomes an Exception whose message starts with the path that was not
            // found.
            var e = Assert.Throws<Exception>(() => SignatureOLD.SignFile(file + ".no", cert));
            Assert.StartsWith("File non trovato: " + file + ".no", e.Message);
            // Signing must leave the current directory as it found it; TrimEnd ignores a trailing
            // slash.
            Assert.Equal(Base.TrimEnd('/'), Environment.CurrentDirectory.TrimEnd('/'));
        }
    }
}
