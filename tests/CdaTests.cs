/*
 * Covers two parts of Utility: building the CDA from a prescription (Utility.GetXmlDiProgetto) and
 * swapping the SSL certificate (Utility.GetSSLCertificate). CdaTests writes each prescription as
 * files in a fresh temp folder and reads them back through MillewinStandIn. SslCertificateTests
 * stages certificate files and changes the process's current directory. Both classes change the
 * shared host.settings only through ConImpostazione, which puts the file back afterwards.
 */
using System;
using System.IO;
using System.Xml;
using Elvetia.Millewin.Contract;
using Xunit;

namespace Elvetia.Lanvedor.Services.Tests
{
    public class CdaTests
    {
        /// <summary>
        /// One drug item with a minsan code; the test at 524 blanks that code to get a drug without
        /// one.
        /// </summary>
        const string Farmaco = "<Elenco_prescrizioni_farmaci><PRESCRIZIONE_FARMACO><nome_prescrizione>PARACETAMOLO</nome_prescrizione><codice_minsan>012345678</codice_minsan></PRESCRIZIONE_FARMACO></Elenco_prescrizioni_farmaci>";
        const string Accertamento = "<Elenco_prescrizioni_accertamenti><PRESCRIZIONE_ACCERTAMENTO><nome_prescrizione>EMOCROMO</nome_prescrizione></PRESCRIZIONE_ACCERTAMENTO></Elenco_prescrizioni_accertamenti>";
        /// <summary>
        /// xUnit makes a new class instance for each test, so each test gets its own folder; the
        /// folders are not deleted.
        /// </summary>
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        /// <summary>
        /// The file names follow MillewinStandIn's &lt;assistito&gt;_&lt;impegnativa&gt; pattern,
        /// so the parameters IdAssistitoMw=1001 and IdImpegnativaMw=5001 point at them. Each call
        /// rewrites both files, and the .ext keeps only TIPO, so any extended field stored by an
        /// earlier call is dropped.
        /// </summary>
        string Cda(string elenchi, string tipo)
        {
            File.WriteAllText(Path.Combine(dir, "1001_5001.xml"), "<Publ_Impegnativa><numero_impegnativa>5001</numero_impegnativa>" + elenchi + "</Publ_Impegnativa>");
            File.WriteAllText(Path.Combine(dir, "1001_5001.ext"), "TIPO=" + tipo);
            return Utility.GetXmlDiProgetto("IdImpegnativaMw=5001;IdAssistitoMw=1001", new MillewinStandIn(dir));
        }

        /// <summary>Runs f with line put first in the host's settings (the first match wins), then restores them.</summary>
        internal static T ConImpostazione<T>(string line, Func<T> f)
        {
            // File.ReadAllText throws when host.settings is missing, so the test output folder
            // must contain that file.
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "host.settings"), prima = File.ReadAllText(file);
            // Putting the line first works because getResourceForNation returns the first matching
            // key. The finally block restores the file even when f throws, which the tests at 525
            // and 559 depend on.
            try { File.WriteAllText(file, line + "\n" + prima); return f(); }
            finally { File.WriteAllText(file, prima); }
        }

        /// <summary>
        /// The CDA elements are in the urn:hl7-org:v3 namespace, and XPath names without a prefix
        /// match only elements with no namespace, so every path uses the hl7 prefix. A path that
        /// matches nothing gives null, and the .Value or .InnerText that follows then throws.
        /// </summary>
        static XmlNode Nodo(XmlDocument xd, string xpath)
        {
            var ns = new XmlNamespaceManager(xd.NameTable);
            ns.AddNamespace("hl7", "urn:hl7-org:v3");
            return xd.SelectSingleNode(xpath, ns);
        }

        [Fact]
        public void CreaCDA_ItemsGiveTheCdaWithTheDoctorsData()
        {
            var xd = new XmlDocument();
            xd.LoadXml(Cda(Farmaco + Accertamento, "1.0"));
            Assert.Equal("RSSMRA70A01H501U", Nodo(xd, "//hl7:assignedAuthor/hl7:id/@extension").Value);
            Assert.Equal("ROSSI", Nodo(xd, "//hl7:family").InnerText);
            Assert.Equal("1007", Nodo(xd, "//hl7:representedOrganization/hl7:id/@extension").Value);
            // The input has one drug and one exam, so two entry elements are expected.
            Assert.Equal(2, xd.GetElementsByTagName("entry").Count);
            Assert.DoesNotContain("#", xd.OuterXml);
        }

        [Fact]
        public void CreaCDA_NoItemsDrugWithoutMinsanOrSecondaryDisabled_IsAnnullata()
        {
            // Three inputs are expected to give prescription_annullata: an empty drug list, a drug
            // with an empty minsan code, and type 2.0 with
            // LANVEDOR_disabilita_invio_secondario=YES. Assert.Throws<Exception> passes only when
            // the exception is exactly Exception, not a subclass.
            Assert.Equal("prescrizione_annullata", Assert.Throws<Exception>(() => Cda("<Elenco_prescrizioni_farmaci/>", "1.0")).Message);
            Assert.Equal("prescrizione_annullata", Assert.Throws<Exception>(() => Cda(Farmaco.Replace("012345678", ""), "1.0")).Message);
            Assert.Equal("prescrizione_annullata", Assert.Throws<Exception>(() => ConImpostazione("LANVEDOR_disabilita_invio_secondario=YES", () => Cda(Farmaco, "2.0"))).Message);
        }

        [Fact]
        public void CreaCDA_Tipo00_IsStampataSenzaIup()
        {
            Assert.Equal("prescrizione_stampata_senza_iup", Assert.Throws<Exception>(() => Cda(Farmaco, "0.0")).Message);
        }

        [Fact]
        public void CreaCDA_Tipo2_PutsANewIudInSetIdAndStoresIt()
        {
            var xd = new XmlDocument();
            // The prescription has type 2.0 and only the exam item.
            xd.LoadXml(Cda(Accertamento, "2.0"));
            string iud = Nodo(xd, "/hl7:ClinicalDocument/hl7:setId/@extension").Value;
            Assert.True(GestioneIUD.checkValidity(iud));
            Assert.Equal("2.16.840.1.113883.2.9.4.3.8", Nodo(xd, "/hl7:ClinicalDocument/hl7:id/@root").Value);
            // A new MillewinStandIn reads the .ext file from disk, so this shows the IUD was
            // written to the file under the key BAR1BAR2.
            Assert.Equal(iud, new MillewinStandIn(dir).GetExtendedImpegnativa("1001", "5001", "BAR1BAR2"));
        }
    }

    public class SslCertificateTests
    {
        /// <summary>
        /// Creates &lt;temp&gt;/&lt;guid&gt;/cert and keeps the &lt;guid&gt; folder, so dir/cert
        /// already exists when Ruota writes into it.
        /// </summary>
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "cert")).Parent.FullName;

        /// <summary>Stages cert/2015fse.cer and cert/2015fse_new.cer in a fresh current directory, calls GetSSLCertificate with the settings line, and gives what cert/ holds then.</summary>
        string Ruota(string line)
        {
            // GetSSLCertificate returns the relative path cert/2015fse.cer, so the current
            // directory must be dir while it runs, and the old directory is restored in finally.
            string prima = Environment.CurrentDirectory;
            File.WriteAllText(Path.Combine(dir, "cert", "2015fse.cer"), "vecchio");
            File.WriteAllText(Path.Combine(dir, "cert", "2015fse_new.cer"), "nuovo");
            try
            {
                Environment.CurrentDirectory = dir;
                Assert.Equal("cert/2015fse.cer", CdaTests.ConImpostazione(line, Utility.GetSSLCertificate));
            }
            finally { Environment.CurrentDirectory = prima; }
            // Returns "content of 2015fse.cer,whether _new exists,whether _old exists". For
            // example, after a swap it gives "nuovo,False,True".
            return File.ReadAllText(Path.Combine(dir, "cert", "2015fse.cer")) + "," + File.Exists(Path.Combine(dir, "cert", "2015fse_new.cer")) + "," + File.Exists(Path.Combine(dir, "cert", "2015fse_old.cer"));
        }

        [Fact]
        public void GetSSLCertificate_AfterTheDate_TheStagedCertificateTakesOver()
        {
            // Yesterday's date, written as yyyy-MM-dd, has already passed, so the staged file
            // replaces the current one and the current one is kept as _old.
            Assert.Equal("nuovo,False,True", Ruota("MEDIR_new_ssl_validity=" + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd")));
            Assert.Equal("vecchio", File.ReadAllText(Path.Combine(dir, "cert", "2015fse_old.cer")));
        }

        [Fact]
        public void GetSSLCertificate_BeforeTheDateOrWithNoDate_NothingMoves()
        {
            Assert.Equal("vecchio,True,False", Ruota("MEDIR_new_ssl_validity=" + DateTime.Now.AddDays(1).ToString("yyyy-MM-dd")));
            // This line has no '=', so getResourceForNation skips it. The date then comes from
            // whatever host.settings already holds, and the test expects that file to set none.
            // Ruota rewrites both files on each call, so the second call starts from the same
            // state as the first.
            Assert.Equal("vecchio,True,False", Ruota("# nessuna data"));
        }
    }
}
