/*
 * XmlSerializer shapes of the repository's two exchanges. Provide sends document bytes and gets
 * back a DocumentID. Retrieve sends a DocumentID with a RepositoryID and gets the bytes back. Each
 * request and reply holds one of the *Type classes as its only body member.
 */
namespace Elvetia.Lanvedor.Services.DocumentRepositoryReference {
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:medir:gateway:documentRepository:types:1.0")]
    public partial class ProvideDocumentRequestType {
        /// <summary>
        /// Sent as base64 text; a null array leaves the element out of the message.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", Order=0)] public byte[] Document;
    }

    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:medir:gateway:documentRepository:types:1.0")]
    public partial class ProvideDocumentResponseType {
        [global::System.Xml.Serialization.XmlElementAttribute(Order=0)] public string DocumentID;
    }

    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:medir:gateway:documentRepository:types:1.0")]
    public partial class RetrieveDocumentRequestType {
        /// <summary>
        /// Order puts DocumentID before RepositoryID on the wire. Both are plain strings, with no
        /// format check here.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=0)] public string DocumentID;
        [global::System.Xml.Serialization.XmlElementAttribute(Order=1)] public string RepositoryID;
    }

    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:medir:gateway:documentRepository:types:1.0")]
    public partial class RetrieveDocumentResponseType {
        /// <summary>
        /// Decoded from base64 back into bytes. Program hands them to Documenti.Testo, which
        /// returns them as text or writes them to a file.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", Order=0)] public byte[] Document;
    }

    // The body is the single element named after the message, so these contracts are not wrapped.
    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ProvideDocumentRequest {
        /// <summary>
        /// The 1 suffix keeps the member from sharing its class's name, which C# forbids. Name
        /// restores ProvideDocumentRequest as the element name.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="ProvideDocumentRequest", Namespace="urn:medir:gateway:documentRepository:types:1.0", Order=0)]
        public ProvideDocumentRequestType ProvideDocumentRequest1;

        public ProvideDocumentRequest() {
        }

        /// <summary>
        /// Sets the single body member; the empty constructor leaves it null.
        /// </summary>
        public ProvideDocumentRequest(ProvideDocumentRequestType ProvideDocumentRequest1) {
            this.ProvideDocumentRequest1 = ProvideDocumentRequest1;
        }
    }

    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ProvideDocumentResponse {
        /// <summary>
        /// Holds the provide reply's DocumentID element.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="ProvideDocumentResponse", Namespace="urn:medir:gateway:documentRepository:types:1.0", Order=0)]
        public ProvideDocumentResponseType ProvideDocumentResponse1;
    }

    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class RetrieveDocumentRequest {
        /// <summary>
        /// Uses the same naming device and carries both ids.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="RetrieveDocumentRequest", Namespace="urn:medir:gateway:documentRepository:types:1.0", Order=0)]
        public RetrieveDocumentRequestType RetrieveDocumentRequest1;

        public RetrieveDocumentRequest() {
        }

        public RetrieveDocumentRequest(RetrieveDocumentRequestType RetrieveDocumentRequest1) {
            this.RetrieveDocumentRequest1 = RetrieveDocumentRequest1;
        }
    }

    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class RetrieveDocumentResponse {
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="RetrieveDocumentResponse", Namespace="urn:medir:gateway:documentRepository:types:1.0", Order=0)]
        public RetrieveDocumentResponseType RetrieveDocumentResponse1;
    }
}
