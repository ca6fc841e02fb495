/*
 * Client contract for the registry's four operations. Each operation fixes its SOAP Action and
 * asks for messages that are both encrypted and signed. Each one takes and returns one of the
 * unwrapped message contracts in Reference.cs, serialized with XmlSerializer, faults included.
 */
namespace Elvetia.Lanvedor.Services.DocumentRegistryReference {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.ServiceContractAttribute(Namespace="urn:medir:gateway:documentRegistry:service:1.0", ConfigurationName="DocumentRegistryReference.DocumentRegistryPortType")]
    public interface DocumentRegistryPortType {
        
        /// <summary>
        /// EncryptAndSign needs a binding that can protect the message body, such as the
        /// mutual-certificate binding Documenti builds. ReplyAction "*" accepts a reply carrying
        /// any action.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(ProtectionLevel=global::System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateway:documentRegistry:bindings:1.0:DocumentRegistryPortType#GetMeta" +
            "dataClinicalDocument", ReplyAction="*")]
        [global::System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetMetadataClinicalDocumentResponse GetMetadataClinicalDocument(GetMetadataClinicalDocumentRequest request);
        
        /// <summary>
        /// Like the single-document call, except that its request carries a whole query instead of
        /// an id.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(ProtectionLevel=global::System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateway:documentRegistry:bindings:1.0:DocumentRegistryPortType#GetMeta" +
            "dataClinicalDocuments", ReplyAction="*")]
        [global::System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetMetadataClinicalDocumentsResponse GetMetadataClinicalDocuments(GetMetadataClinicalDocumentsRequest request);
        
        /// <summary>
        /// The request and the reply are each a single string wrapped in a message contract.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(ProtectionLevel=global::System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateway:documentRegistry:bindings:1.0:DocumentRegistryPortType#LocateD" +
            "ocument", ReplyAction="*")]
        [global::System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        LocateDocumentResponse LocateDocument(LocateDocumentRequest request);
        
        /// <summary>
        /// Its reply holds just the registry response, of which Documenti prints the status.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(ProtectionLevel=global::System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateway:documentRegistry:bindings:1.0:DocumentRegistryPortType#Submiss" +
            "ionRequest", ReplyAction="*")]
        [global::System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SubmissionRequestResponse SubmissionRequest(SubmissionRequestRequest request);
    }
}
