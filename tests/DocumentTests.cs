/*
 * Runs the document repository and registry services against the gateway that GatewayFixture
 * provides for the "gateway" collection. xUnit runs the constructor before each test: it logs in
 * with the operator's card and then builds a new Main, whose documentRepositoryService and
 * documentRegistryService the tests call. The last test builds its own
 * DocumentRegistryPortTypeClient. It submits an entry and checks that both that client and Main's
 * registry service find it. Some expected values are documents the gateway already holds for the
 * patient VRDLGU80A41F205X.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using Elvetia.Lanvedor.Services.DocumentRegistryReference;
using Xunit;

namespace Elvetia.Lanvedor.Services.Tests
{
    [Collection("gateway")]
    public class DocumentTests
    {
        /// <summary>
        /// Referto is a document id the gateway already holds; it is also the first line expected
        /// at 645.
        /// </summary>
        const string Repository = "2.16.840.1.113883.2.9.2.170.4.5.1", Referto = "2.16.840.1.113883.2.9.2.170.4.4.1001";
        readonly Main main;

        public DocumentTests(GatewayFixture gateway)
        {
            // Relative paths such as cert/2015fse.cer from Utility.GetSSLCertificate (used at 678)
            // resolve against the current directory, so it is set to the binaries' folder before
            // login.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // Any login text other than an empty string fails the test before Main is built. The
            // certificate serial number is passed as null.
            Assert.Equal("", new LanvedorPDS().Login("RSSMRA70A01H501U", "1007", "12345678", null));
            main = new Main();
        }

        static SlotType1 Slot(string name, string value) { return new SlotType1 { name = name, ValueList = new ValueListType { Value = new[] { value } } }; }

        /// <summary>
        /// The query carries only the patient-id slot, with one value.
        /// </summary>
        static QueryRequestType Query(string cf) { return new QueryRequestType { AdhocQuery = new AdhocQueryType { Slot = new[] { Slot("$XDSDocumentEntryPatientId", cf) } } }; }

        [Fact]
        public void RegistraPrescrizione_UploadsTheFilesTextInUtf16()
        {
            // The temp file has a fixed name and is overwritten on every run. File.WriteAllText
            // saves it as UTF-8, but the expected bytes are UTF-16LE (Encoding.Unicode), so the
            // upload must convert the text.
            string ricetta = Path.Combine(Path.GetTempPath(), "ricetta-test.xml"), testo = "<ricetta><farmaco>Amoxicillina</farmaco></ricetta>";
            File.WriteAllText(ricetta, testo);
            string id = Scenari.RegistraPrescrizione(ricetta, "RSSMRA70A01H501U", main);
            Assert.Equal(Encoding.Unicode.GetBytes(testo), main.documentRepositoryService.retrieveDocument(id, Repository));
        }

        [Fact]
        public void RetrieveDocument_GivesTheUploadedBytes_AlsoWithThePatientsCertificate()
        {
            // The bytes include 0 and 255, so a round trip that treated them as text would fail.
            byte[] documento = { 1, 0, 2, 255 };
            string id = main.documentRepositoryService.provideDocument(documento);
            Assert.Equal(documento, main.documentRepositoryService.retrieveDocument(id, Repository));
            Assert.Equal(documento, main.documentRepositoryService.retrieveDocumentWithPatientCertificate(id, Repository));
        }

        /// <summary>WCF clones the credentials for each channel factory.</summary>
        [Fact]
        public void PatientClientCredentials_CloneKeepsThePatientCertificate()
        {
            var paziente = SmartcardTests.Carta("cie");
            var copia = (PatientClientCredentials)new PatientClientCredentials { PatientCertificate = paziente }.Clone();
            // Assert.Same checks reference equality, so the clone must share the same certificate
            // object rather than a copy.
            Assert.Same(paziente, copia.PatientCertificate);
        }

        [Fact]
        public void RetrieveDocument_UnknownIdGivesAFault()
        {
            // ThrowsAny also accepts subclasses such as FaultException<T>.
            Assert.ThrowsAny<FaultException>(() => main.documentRepositoryService.retrieveDocument("sconosciuto", Repository));
        }

        [Fact]
        public void GetMetaDataClinicalDocuments_GivesALineADocument_AlsoWithThePatientsCertificate()
        {
            // Each line is pipe-separated, starting with the document id, the repository, the
            // creation time, the title and the status, and ending with the version. Both calls
            // must return the same two lines in the same order.
            string[] righe = { Referto + "|" + Repository + "|20240110093000|Referto di laboratorio|Approved|N|1", "2.16.840.1.113883.2.9.2.170.4.4.1002|" + Repository + "|20240305111500|Lettera di dimissione|Approved|N|2" };
            Assert.Equal(righe, main.documentRegistryService.GetMetaDataClinicalDocuments(Query("VRDLGU80A41F205X")));
            Assert.Equal(righe, main.documentRegistryService.GetMetaDataClinicalDocumentsWithPatientCertificate(Query("VRDLGU80A41F205X")));
        }

        [Fact]
        public void GetMetaDataClinicalDocuments_LeavesOutAMaskedId()
        {
            int righe = main.documentRegistryService.GetMetaDataClinicalDocuments(Query("VRDLGU80A41F205X")).Count;
            // Reads the response that the call just logged under log/ in the base directory.
            string risposta = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log", "GetMetadataClinicalDocuments_Response.xml"));
            // The masked id is written as one '*' per character of Referto, which is 36 stars.
            Assert.Contains("value=\"" + new string('*', Referto.Length) + "\"", risposta);
            // Splitting on the tag gives one more piece than there are tags, so the count is the
            // number of ExtrinsicObject elements. There is one more element than returned lines,
            // so the masked entry is left out.
            Assert.Equal(righe + 1, risposta.Split(new[] { "<ExtrinsicObject>" }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void LocateDocument_GivesItsRepository()
        {
            Assert.Equal(Repository, main.documentRegistryService.LocateDocument(Referto));
        }

        [Fact]
        public void GetMetaDataClinicalDocument_GivesItsEntry()
        {
            // Index 1 of ExternalIdentifier holds the document id and index 0 the patient's id,
            // the same layout the test at 681 submits.
            Assert.Equal(Referto, Assert.Single(main.documentRegistryService.GetMetaDataClinicalDocument(Referto).RegistryObjectList).ExternalIdentifier[1].value);
        }

        [Fact]
        public void DocumentRegistryPortTypeClient_SubmitsWhatTheSearchThenLists()
        {
            // A fresh Guid means every run submits a new entry, so the Contains checks cannot
            // match one left by an earlier run.
            string indirizzo = Utility.GetUrlEndpoint("http://127.0.0.1:8731/DocumentRegistry/_ASLX"), id = Guid.NewGuid().ToString();
            // The binding is built directly with mutual-certificate message security rather than
            // read from configuration.
            var client = new DocumentRegistryPortTypeClient(new CustomBinding(SecurityBindingElement.CreateMutualCertificateBindingElement(),
                new TextMessageEncodingBindingElement(MessageVersion.Soap12WSAddressing10, Encoding.UTF8), new HttpTransportBindingElement()), new EndpointAddress(indirizzo));
            client.ClientCredentials.ClientCertificate.Certificate = Main.CertificatoDiAutenticazione;
            // ScopedCertificates is keyed by Uri, so the gateway certificate applies only when
            // this key matches the endpoint address, which is why both use indirizzo.
            client.ClientCredentials.ServiceCertificate.ScopedCertificates.Add(new Uri(indirizzo), new X509Certificate2(Utility.GetSSLCertificate()));
            var voce = new RegistryObjectType
            {
                ExternalIdentifier = new[] { new ExternalIdentifierType { value = "BNCGNN75C12L219K" }, new ExternalIdentifierType { value = id } },
                Slot = new[] { Slot("repositoryUniqueId", Repository), Slot("creationTime", "20250101120000"), Slot("versionNumber", "1") },
                Classification = new[]
                {
                    new ClassificationType { classificationScheme = "urn:uuid:f4f85eac-e6cb-4883-b524-f2705394840f", nodeRepresentation = "2.16.840.1.113883.5.25.R" },
                    new ClassificationType { classificationScheme = "urn:uuid:f0306f51-975f-434e-a61c-c59651d33983", nodeRepresentation = "Referto" },
                    new ClassificationType { classificationScheme = "statusCode", nodeRepresentation = "Approved" }
                }
            };
            Assert.Equal("urn:oasis:names:tc:ebxml-regrep:ResponseStatusType:Success", client.SubmissionRequest(new SubmitObjectsRequest { RegistryObjectList = new[] { voce } }).status);
            // The expected line is built from what was submitted: the id, the repositoryUniqueId
            // slot, the creationTime slot, the Referto classification, the Approved status and
            // versionNumber 1.
            Assert.Contains(id + "|" + Repository + "|20250101120000|Referto|Approved|R|1", main.documentRegistryService.GetMetaDataClinicalDocuments(Query("BNCGNN75C12L219K")));
            Assert.Contains(client.GetMetadataClinicalDocuments(Query("BNCGNN75C12L219K")).RegistryObjectList, v => v.ExternalIdentifier[1].value == id);
            Assert.Equal(Repository, client.LocateDocument(id));
            Assert.Equal(id, Assert.Single(client.GetMetadataClinicalDocument(id).RegistryObjectList).ExternalIdentifier[1].value);
        }
    }
}
