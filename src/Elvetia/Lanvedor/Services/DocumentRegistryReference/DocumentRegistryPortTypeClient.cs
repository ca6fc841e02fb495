/*
 * Calls a remote document registry over WCF and offers a plain-argument API on top of the message
 * contracts of DocumentRegistryPortType. Each operation comes as a pair. An explicit interface
 * method passes the wrapped request message to base.Channel. A public overload builds that message
 * from one value, calls the explicit method through an interface cast and returns one member of
 * the reply. The constructors only choose where ClientBase gets its binding and address, and
 * ClientBase creates the channel when Channel is first used.
 */
namespace Elvetia.Lanvedor.Services.DocumentRegistryReference {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class DocumentRegistryPortTypeClient : System.ServiceModel.ClientBase<DocumentRegistryPortType>, DocumentRegistryPortType {
        
        /// <summary>
        /// Takes the binding and address from the configured endpoint whose contract matches the
        /// service contract's ConfigurationName, so a matching client endpoint must exist in
        /// configuration.
        /// </summary>
        public DocumentRegistryPortTypeClient() {
        }
        
        public DocumentRegistryPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DocumentRegistryPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DocumentRegistryPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Needs no configuration file, because the binding and address come only from these
        /// arguments.
        /// </summary>
        public DocumentRegistryPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// The message-level form is hidden from IntelliSense but stays callable through the
        /// interface.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GetMetadataClinicalDocumentResponse DocumentRegistryPortType.GetMetadataClinicalDocument(GetMetadataClinicalDocumentRequest request) {
            // Nothing is caught here, so transport errors and SOAP faults from the channel reach
            // the caller as exceptions.
            return base.Channel.GetMetadataClinicalDocument(request);
        }
        
        /// <summary>
        /// The string is copied into the request without checks, so a null argument goes to the
        /// service unchanged.
        /// </summary>
        public AdhocQueryResponse GetMetadataClinicalDocument(string GetMetadataClinicalDocumentRequest1) {
            GetMetadataClinicalDocumentRequest inValue = new GetMetadataClinicalDocumentRequest();
            inValue.GetMetadataClinicalDocumentRequest1 = GetMetadataClinicalDocumentRequest1;
            // The cast is required because the message-level method is implemented explicitly and
            // cannot be called on the class type, and no public overload accepts the request
            // message.
            GetMetadataClinicalDocumentResponse retVal = ((DocumentRegistryPortType)(this)).GetMetadataClinicalDocument(inValue);
            // Only AdhocQueryResponse is returned, and a null reply object would throw here
            // instead of yielding null.
            return retVal.AdhocQueryResponse;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GetMetadataClinicalDocumentsResponse DocumentRegistryPortType.GetMetadataClinicalDocuments(GetMetadataClinicalDocumentsRequest request) {
            return base.Channel.GetMetadataClinicalDocuments(request);
        }
        
        /// <summary>
        /// Works the same way as the string overload, but the caller supplies a whole
        /// QueryRequestType instead of one string.
        /// </summary>
        public AdhocQueryResponse GetMetadataClinicalDocuments(QueryRequestType QueryRequest) {
            GetMetadataClinicalDocumentsRequest inValue = new GetMetadataClinicalDocumentsRequest();
            inValue.QueryRequest = QueryRequest;
            GetMetadataClinicalDocumentsResponse retVal = ((DocumentRegistryPortType)(this)).GetMetadataClinicalDocuments(inValue);
            return retVal.AdhocQueryResponse;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        LocateDocumentResponse DocumentRegistryPortType.LocateDocument(LocateDocumentRequest request) {
            return base.Channel.LocateDocument(request);
        }
        
        /// <summary>
        /// This wrapper returns a plain string taken from LocateDocumentResponse1 rather than a
        /// response object.
        /// </summary>
        public string LocateDocument(string LocateDocumentRequest1) {
            LocateDocumentRequest inValue = new LocateDocumentRequest();
            inValue.LocateDocumentRequest1 = LocateDocumentRequest1;
            LocateDocumentResponse retVal = ((DocumentRegistryPortType)(this)).LocateDocument(inValue);
            return retVal.LocateDocumentResponse1;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        SubmissionRequestResponse DocumentRegistryPortType.SubmissionRequest(SubmissionRequestRequest request) {
            return base.Channel.SubmissionRequest(request);
        }
        
        /// <summary>
        /// Wraps a SubmitObjectsRequest and returns the RegistryResponse member of the reply.
        /// </summary>
        public RegistryResponseType SubmissionRequest(SubmitObjectsRequest SubmitObjectsRequest) {
            SubmissionRequestRequest inValue = new SubmissionRequestRequest();
            inValue.SubmitObjectsRequest = SubmitObjectsRequest;
            SubmissionRequestResponse retVal = ((DocumentRegistryPortType)(this)).SubmissionRequest(inValue);
            return retVal.RegistryResponse;
        }
    }
}
