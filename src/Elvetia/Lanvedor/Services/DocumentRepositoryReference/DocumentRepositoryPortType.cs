/*
 * Declares the WCF service contract for a document repository, with the two operations
 * ProvideDocument and RetrieveDocument. Both take and return message contract types, which are
 * serialized with XmlSerializer.
 */
namespace Elvetia.Lanvedor.Services.DocumentRepositoryReference {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.ServiceContractAttribute(Namespace="urn:medir:gateway:documentRepository:service:1.0", ConfigurationName="DocumentRepositoryReference.DocumentRepositoryPortType")]
    public interface DocumentRepositoryPortType {
        
        /// <summary>
        /// EncryptAndSign requires that the binding sign and encrypt these messages, and WCF
        /// rejects a binding that cannot do so. The split Action string is one constant that must
        /// match the service exactly, while ReplyAction "*" accepts a reply with any action.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(ProtectionLevel=global::System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateway:documentRepository:bindings:1.0:DocumentRepositoryPortType#Prov" +
            "ideDocument", ReplyAction="*")]
        [global::System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ProvideDocumentResponse ProvideDocument(ProvideDocumentRequest request);
        
        /// <summary>
        /// Uses the same settings as ProvideDocument, including XmlSerializer formatting that also
        /// serializes faults.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(ProtectionLevel=global::System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateway:documentRepository:bindings:1.0:DocumentRepositoryPortType#Retr" +
            "ieveDocument", ReplyAction="*")]
        [global::System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        RetrieveDocumentResponse RetrieveDocument(RetrieveDocumentRequest request);
    }
}
