// The stand-in gateway's document repository and registry (see Program.cs): the documents of
// gateway-data/documenti.xml and their registry entries, plus the uploads and submissions of the process's life.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Xml.Linq;
using Elvetia.Lanvedor.Services.DocumentRegistryReference;
using Elvetia.Lanvedor.Services.DocumentRepositoryReference;

namespace Gateway
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, IncludeExceptionDetailInFaults = true)]
    class RepositoryService : DocumentRepositoryPortType
    {
        readonly XElement dati = XDocument.Load(Program.Dati("documenti.xml")).Root;
        readonly Dictionary<string, byte[]> documenti;

        public RepositoryService()
        {
            documenti = dati.Elements().ToDictionary(d => (string)d.Attribute("id"), d => Encoding.UTF8.GetBytes(d.Value));
        }

        public ProvideDocumentResponse ProvideDocument(ProvideDocumentRequest request)
        {
            string id = Guid.NewGuid().ToString();
            // The upload is kept only in this dictionary, under a new GUID. Nothing else in the
            // request is read, and documenti.xml is not written, so the document is gone when the
            // process ends.
            documenti.Add(id, request.ProvideDocumentRequest1.Document);
            return new ProvideDocumentResponse { ProvideDocumentResponse1 = new ProvideDocumentResponseType { DocumentID = id } };
        }

        public RetrieveDocumentResponse RetrieveDocument(RetrieveDocumentRequest request)
        {
            byte[] documento;
            if (request.RetrieveDocumentRequest1.RepositoryID != (string)dati.Attribute("repository") || !documenti.TryGetValue(request.RetrieveDocumentRequest1.DocumentID, out documento))
                throw new FaultException("Documento sconosciuto: " + request.RetrieveDocumentRequest1.DocumentID);
            return new RetrieveDocumentResponse { RetrieveDocumentResponse1 = new RetrieveDocumentResponseType { Document = documento } };
        }
    }

    /// <summary>Registry entries as ExtrinsicObjects: ExternalIdentifier[0] the patient, [1] the document id.</summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, IncludeExceptionDetailInFaults = true)]
    class RegistryService : DocumentRegistryPortType
    {
        const string Successo = "urn:oasis:names:tc:ebxml-regrep:ResponseStatusType:Success";
        readonly List<RegistryObjectType> voci;
        readonly HashSet<string> oscurati;

        public RegistryService()
        {
            XElement dati = XDocument.Load(Program.Dati("documenti.xml")).Root;
            voci = dati.Elements().Select(d => new RegistryObjectType
            {
                ExternalIdentifier = new[] { Id((string)d.Attribute("paziente")), Id((string)d.Attribute("id")) },
                Slot = new[] { Slot("repositoryUniqueId", (string)dati.Attribute("repository")), Slot("creationTime", (string)d.Attribute("creato")), Slot("versionNumber", (string)d.Attribute("versione")) },
                Classification = new[]
                {
                    new ClassificationType { classificationScheme = "urn:uuid:f4f85eac-e6cb-4883-b524-f2705394840f", nodeRepresentation = "2.16.840.1.113883.5.25." + (string)d.Attribute("riservatezza") },
                    new ClassificationType { classificationScheme = "urn:uuid:f0306f51-975f-434e-a61c-c59651d33983", nodeRepresentation = (string)d.Attribute("tipo") },
                    new ClassificationType { classificationScheme = "statusCode", nodeRepresentation = (string)d.Attribute("stato") }
                }
            }).ToList();
            oscurati = new HashSet<string>(dati.Elements().Where(d => (bool?)d.Attribute("oscurato") == true).Select(d => (string)d.Attribute("id")));
        }

        static ExternalIdentifierType Id(string value) { return new ExternalIdentifierType { value = value }; }

        static SlotType1 Slot(string name, string value) { return new SlotType1 { name = name, ValueList = new ValueListType { Value = new[] { value } } }; }

        RegistryObjectType Cerca(string id)
        {
            return voci.FirstOrDefault(v => v.ExternalIdentifier[1].value == id) ?? throw new FaultException("Documento sconosciuto: " + id);
        }

        /// <summary>A document the caller may not see comes with its id as asterisks.</summary>
        AdhocQueryResponse Risposta(IEnumerable<RegistryObjectType> trovate)
        {
            return new AdhocQueryResponse
            {
                status = Successo,
                RegistryObjectList = trovate.Select(v => !oscurati.Contains(v.ExternalIdentifier[1].value) ? v : new RegistryObjectType
                {
                    Slot = v.Slot, Classification = v.Classification,
                    ExternalIdentifier = new[] { v.ExternalIdentifier[0], Id(new string('*', v.ExternalIdentifier[1].value.Length)) }
                }).ToArray()
            };
        }

        public GetMetadataClinicalDocumentsResponse GetMetadataClinicalDocuments(GetMetadataClinicalDocumentsRequest request)
        {
            string paziente = request.QueryRequest.AdhocQuery.Slot.Single(s => s.name == "$XDSDocumentEntryPatientId").ValueList.Value[0];
            return new GetMetadataClinicalDocumentsResponse { AdhocQueryResponse = Risposta(voci.Where(v => string.Equals(v.ExternalIdentifier[0].value, paziente, StringComparison.OrdinalIgnoreCase))) };
        }

        public GetMetadataClinicalDocumentResponse GetMetadataClinicalDocument(GetMetadataClinicalDocumentRequest request)
        {
            return new GetMetadataClinicalDocumentResponse { AdhocQueryResponse = Risposta(new[] { Cerca(request.GetMetadataClinicalDocumentRequest1) }) };
        }

        public LocateDocumentResponse LocateDocument(LocateDocumentRequest request)
        {
            return new LocateDocumentResponse { LocateDocumentResponse1 = Cerca(request.LocateDocumentRequest1).Slot.First(s => s.name == "repositoryUniqueId").ValueList.Value[0] };
        }

        public SubmissionRequestResponse SubmissionRequest(SubmissionRequestRequest request)
        {
            // Submitted entries are appended as they arrive, with no check of their identifiers,
            // slots or duplicates, and any request gets a Success reply.
            voci.AddRange(request.SubmitObjectsRequest.RegistryObjectList);
            return new SubmissionRequestResponse { RegistryResponse = new RegistryResponseType { status = Successo } };
        }
    }
}
