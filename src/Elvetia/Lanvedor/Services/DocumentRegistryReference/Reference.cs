/*
 * XmlSerializer shapes of the registry's messages, placed in the ebXML query, rim, lcm and rs
 * namespaces. A query is a QueryRequestType holding an AdhocQuery whose Slots carry the
 * parameters. Replies list document entries as RegistryObjectType, each with Slots,
 * Classifications and ExternalIdentifiers, and a submission sends the same shape. The message
 * contracts here are unwrapped, so each body is just its one member's element; several of them
 * carry only a string.
 */
namespace Elvetia.Lanvedor.Services.DocumentRegistryReference {
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:query:3.0")]
    public partial class QueryRequestType {
        /// <summary>
        /// The element sits in the rim namespace although its parent is in the query namespace, and
        /// XmlSerializer writes and expects it there.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0", Order=0)] public AdhocQueryType AdhocQuery;
    }

    // The query's parameters are its Slots (e.g. $XDSDocumentEntryPatientId).
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0")]
    public partial class AdhocQueryType : RegistryObjectType {
    }

    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:lcm:3.0", AnonymousType=true)]
    [global::System.Xml.Serialization.XmlRootAttribute(Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:lcm:3.0", IsNullable=false)]
    public partial class SubmitObjectsRequest {
        /// <summary>
        /// Each entry is written as an ExtrinsicObject element inside a RegistryObjectList element
        /// in the rim namespace.
        /// </summary>
        [global::System.Xml.Serialization.XmlArrayAttribute(Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0", Order=0)]
        [global::System.Xml.Serialization.XmlArrayItemAttribute("ExtrinsicObject", IsNullable=false)]
        public RegistryObjectType[] RegistryObjectList;
    }

    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:rs:3.0")]
    public partial class RegistryResponseType {
        /// <summary>
        /// An attribute, not an element. It is null when the reply has no status attribute, and
        /// Documenti prints it as it stands.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()] public string status;
    }

    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:query:3.0", AnonymousType=true)]
    [global::System.Xml.Serialization.XmlRootAttribute(Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:query:3.0", IsNullable=false)]
    public partial class AdhocQueryResponse : RegistryResponseType {
        // Only extrinsic objects (the document entries) are read; other registry objects are skipped.
        [global::System.Xml.Serialization.XmlArrayAttribute(Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0", Order=0)]
        [global::System.Xml.Serialization.XmlArrayItemAttribute("ExtrinsicObject", IsNullable=false)]
        public RegistryObjectType[] RegistryObjectList;
    }

    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0")]
    public partial class RegistryObjectType {
        /// <summary>
        /// Repeated Slot elements with no wrapper around them. The Order values put them before the
        /// Classification and ExternalIdentifier elements.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("Slot", Order=0)] public SlotType1[] Slot;
        [global::System.Xml.Serialization.XmlElementAttribute("Classification", Order=1)] public ClassificationType[] Classification;
        [global::System.Xml.Serialization.XmlElementAttribute("ExternalIdentifier", Order=2)] public ExternalIdentifierType[] ExternalIdentifier;
    }

    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="SlotType1", Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0")]
    public partial class SlotType1 {
        /// <summary>
        /// Documenti reads only Value[0], so any further values in a list are not shown.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=0)] public ValueListType ValueList;
        /// <summary>
        /// The slot's name is an attribute on the Slot element, next to its ValueList child.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()] public string name;
    }

    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0")]
    public partial class ValueListType {
        /// <summary>
        /// One Value element per string, with no wrapper.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("Value", Order=0)] public string[] Value;
    }

    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0")]
    public partial class ClassificationType {
        [global::System.Xml.Serialization.XmlAttributeAttribute()] public string classificationScheme;
        /// <summary>
        /// Documenti's search text prints nodeRepresentation only, never the scheme.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()] public string nodeRepresentation;
    }

    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0")]
    public partial class ExternalIdentifierType {
        /// <summary>
        /// Only the value attribute is kept. A submission from Documenti sends two identifiers, and
        /// the search text prints every value.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()] public string value;
    }

    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetMetadataClinicalDocumentRequest {
        /// <summary>
        /// C# forbids a member named like its enclosing class, hence the 1 suffix. Name restores
        /// GetMetadataClinicalDocumentRequest as the element, which holds the id as plain text.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="GetMetadataClinicalDocumentRequest", Namespace="urn:medir:gateway:documentRegistry:types:1.0", Order=0)]
        public string GetMetadataClinicalDocumentRequest1;

        public GetMetadataClinicalDocumentRequest() {
        }

        /// <summary>
        /// Sets the single body member; the empty constructor leaves it null.
        /// </summary>
        public GetMetadataClinicalDocumentRequest(string GetMetadataClinicalDocumentRequest1) {
            this.GetMetadataClinicalDocumentRequest1 = GetMetadataClinicalDocumentRequest1;
        }
    }

    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetMetadataClinicalDocumentResponse {
        /// <summary>
        /// The whole body is one AdhocQueryResponse element from the query namespace.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:query:3.0", Order=0)]
        public AdhocQueryResponse AdhocQueryResponse;
    }

    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetMetadataClinicalDocumentsRequest {
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:query:3.0", Order=0)]
        public QueryRequestType QueryRequest;

        public GetMetadataClinicalDocumentsRequest() {
        }

        /// <summary>
        /// Wraps a query of the kind Documenti.Query builds.
        /// </summary>
        public GetMetadataClinicalDocumentsRequest(QueryRequestType QueryRequest) {
            this.QueryRequest = QueryRequest;
        }
    }

    // DocumentRegistry also hands this wrapper to a plain XmlSerializer to save it as a file.
    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetMetadataClinicalDocumentsResponse {
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:query:3.0", Order=0)]
        public AdhocQueryResponse AdhocQueryResponse;
    }

    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class LocateDocumentRequest {
        /// <summary>
        /// Uses the same naming device as the metadata request. The id travels as the text of the
        /// LocateDocumentRequest element.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="LocateDocumentRequest", Namespace="urn:medir:gateway:documentRegistry:types:1.0", Order=0)]
        public string LocateDocumentRequest1;

        public LocateDocumentRequest() {
        }

        public LocateDocumentRequest(string LocateDocumentRequest1) {
            this.LocateDocumentRequest1 = LocateDocumentRequest1;
        }
    }

    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class LocateDocumentResponse {
        /// <summary>
        /// The located reply as plain text, which Documenti returns unchanged.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="LocateDocumentResponse", Namespace="urn:medir:gateway:documentRegistry:types:1.0", Order=0)]
        public string LocateDocumentResponse1;
    }

    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SubmissionRequestRequest {
        /// <summary>
        /// The body is the lcm SubmitObjectsRequest element itself.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:lcm:3.0", Order=0)]
        public SubmitObjectsRequest SubmitObjectsRequest;
    }

    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SubmissionRequestResponse {
        /// <summary>
        /// The one member read back is the rs RegistryResponse, and Documenti takes only its
        /// status.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:rs:3.0", Order=0)]
        public RegistryResponseType RegistryResponse;
    }
}
