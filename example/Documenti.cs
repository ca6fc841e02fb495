// The example host's part in the document calls: the registry query and metadata as a host
// builds them, the registry client built as a host builds it, and the replies as text.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Xml.Linq;
using Elvetia.Lanvedor.Services.DocumentRegistryReference;

namespace Elvetia.Lanvedor.Services.Example
{
    static class Documenti
    {
        static SlotType1 Slot(string name, string value) { return new SlotType1 { name = name, ValueList = new ValueListType { Value = new[] { value } } }; }

        /// <summary>The patient's documents.</summary>
        internal static QueryRequestType Query(string cf)
        {
            return new QueryRequestType { AdhocQuery = new AdhocQueryType { Slot = new[] { Slot("$XDSDocumentEntryPatientId", cf) } } };
        }

        /// <summary>Text, or the bytes written to a file when they hold a NUL.</summary>
        internal static string Testo(byte[] documento, string id)
        {
            if (documento == null || Array.IndexOf(documento, (byte)0) < 0)
                return documento == null ? null : Encoding.UTF8.GetString(documento);
            File.WriteAllBytes(id + ".bin", documento);
            return documento.Length + " byte in " + id + ".bin";
        }

        /// <summary>One line an entry: the ids, then slot=value and the classifications' values.</summary>
        internal static string Testo(AdhocQueryResponse risposta)
        {
            return risposta == null ? null : risposta.status + "\n" + string.Join("\n", risposta.RegistryObjectList.Select(v =>
                string.Join(" ", v.ExternalIdentifier.Select(e => e.value)) + " | " + string.Join(" ", v.Slot.Select(s => s.name + "=" + s.ValueList.Value[0]))
                + " | " + string.Join(" | ", v.Classification.Select(c => c.nodeRepresentation))));
        }

        /// <summary>
        /// registro submit cf id repository type | search cf | locate id | metadata id, through the registry's
        /// client proxy: the gateway's mutual-certificate binding, the card's certificate, the gateway's certificate.
        /// </summary>
        internal static string Registro(string[] a, X509Certificate2 card)
        {
            string indirizzo = Utility.GetUrlEndpoint((string)XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lanvedor.config")).Descendants("endpoint").Single(e => (string)e.Attribute("name") == "DocumentRegistryPort").Attribute("address"));
            var client = new DocumentRegistryPortTypeClient(new CustomBinding(SecurityBindingElement.CreateMutualCertificateBindingElement(),
                new TextMessageEncodingBindingElement(MessageVersion.Soap12WSAddressing10, Encoding.UTF8), new HttpTransportBindingElement()), new EndpointAddress(indirizzo));
            client.ClientCredentials.ClientCertificate.Certificate = card;
            client.ClientCredentials.ServiceCertificate.ScopedCertificates.Add(new Uri(indirizzo), new X509Certificate2(Utility.GetSSLCertificate()));
            switch (a[1])
            {
                case "submit":
                    return client.SubmissionRequest(new SubmitObjectsRequest { RegistryObjectList = new[] { new RegistryObjectType
                    {
                        ExternalIdentifier = new[] { new ExternalIdentifierType { value = a[2] }, new ExternalIdentifierType { value = a[3] } },
                        Slot = new[] { Slot("repositoryUniqueId", a[4]), Slot("creationTime", DateTime.Now.ToString("yyyyMMddHHmmss")), Slot("versionNumber", "1") },
                        Classification = new[]
                        {
                            new ClassificationType { classificationScheme = "urn:uuid:f4f85eac-e6cb-4883-b524-f2705394840f", nodeRepresentation = "2.16.840.1.113883.5.25.N" },
                            new ClassificationType { classificationScheme = "urn:uuid:f0306f51-975f-434e-a61c-c59651d33983", nodeRepresentation = string.Join(" ", a, 5, a.Length - 5) },
                            new ClassificationType { classificationScheme = "statusCode", nodeRepresentation = "Approved" }
                        }
                    } } }).status;
                case "search": return Testo(client.GetMetadataClinicalDocuments(Query(a[2])));
                case "locate": return client.LocateDocument(a[2]);
                case "metadata": return Testo(client.GetMetadataClinicalDocument(a[2]));
                default: return "registro: submit, search, locate, metadata";
            }
        }
    }
}
