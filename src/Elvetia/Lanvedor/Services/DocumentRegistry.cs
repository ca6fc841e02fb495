/*
 * Calls the document registry web service over WCF to list a patient's clinical documents, locate
 * a document and fetch one document's metadata. Every public call opens Lanvedor.config, builds a
 * ConfigurationChannelFactory for the "DocumentRegistryPort" endpoint, sets the client certificate
 * and the expected service certificates, applies Utility.SetBinding, sends one request and then
 * aborts the factory. The list call can add a patient certificate as an extra endorsing token, and
 * it flattens the response into pipe-separated strings. All calls share the process-wide
 * ServicePointManager settings and the static MessageInspector.xmlRequest and xmlResponse fields,
 * which the finally blocks pass to the debug log.
 */
using log4net;
using Elvetia.Security;
using Elvetia.Lanvedor.Services.DocumentRegistryReference;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IdentityModel.Selectors;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Security.Tokens;
using System.Xml;
using System.Xml.Serialization;

namespace Elvetia.Lanvedor.Services
{
    public class DocumentRegistry
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(DocumentRegistry));

        // variabile di appoggio con tutti i parametri Main
        private Main main { get; set; }

        internal DocumentRegistry(Main lanvedorMain)
        {
            main = lanvedorMain;
        }

        /// <summary>
        /// Obtains a certificate from CertificateManager.GetCertificateWithGui for
        /// enTipoCertificato.CIE and passes it to GetMetaDataClinicalDocuments. A non-null result
        /// sends the query through the patient-endorsed branch, and a null result falls back to the
        /// plain call.
        /// </summary>
        public System.Collections.Generic.List<string> GetMetaDataClinicalDocumentsWithPatientCertificate(QueryRequestType queryRequest)
        {
            X509Certificate2 certificatoPaziente = CertificateManager.GetCertificateWithGui(enTipoCertificato.CIE);

            return GetMetaDataClinicalDocuments(queryRequest, certificatoPaziente);
        }

        /// <summary>
        /// Runs the query, with the patient certificate if one is given. It returns one string for
        /// each registry object that yields both an IGUUID and a repository id, and it also writes
        /// a copy of the whole response under the log folder. A service fault reaches the caller as
        /// the inner FaultException itself.
        /// </summary>
        public System.Collections.Generic.List<string> GetMetaDataClinicalDocuments(QueryRequestType queryRequest, X509Certificate2 certificatoPaziente = null)
        {
            // Both ServicePointManager settings are process-wide, so they also apply to every
            // other HTTPS connection in the application. The callback accepts a server certificate
            // only when SslPolicyErrors is None.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => { return sslPolicyErrors == SslPolicyErrors.None; };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            // The endpoint and binding are read from Lanvedor.config in the application folder.
            System.Configuration.Configuration config
                = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(
                    new ExeConfigurationFileMap { ExeConfigFilename = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lanvedor.config") },
                    ConfigurationUserLevel.None
                    );

            // The factory takes the endpoint "DocumentRegistryPort" from the mapped config. The
            // using block disposes it after the finally below has already aborted it.
            using (ConfigurationChannelFactory<DocumentRegistryPortType> documentRegistryChannelFactory = new ConfigurationChannelFactory<DocumentRegistryPortType>("DocumentRegistryPort", config, null))
            {
                // The client authentication certificate comes from the static
                // Main.CertificatoDiAutenticazione.
                documentRegistryChannelFactory.Credentials.ClientCertificate.Certificate = Main.CertificatoDiAutenticazione;

                // The same service certificate from Utility.GetSSLCertificate is registered under
                // two scopes: the URI built from Main.CodiceASL and the one built from the
                // endpoint address. ScopedCertificates is keyed by Uri, so if both resolve to the
                // same Uri, the second Add throws ArgumentException before any request is sent.
                documentRegistryChannelFactory.Credentials.ServiceCertificate.ScopedCertificates.Add(new Uri(Utility.GetSecurityX509URI(Main.CodiceASL)), new X509Certificate2(Utility.GetSSLCertificate()));
                documentRegistryChannelFactory.Credentials.ServiceCertificate.ScopedCertificates.Add(new Uri(Utility.GetUrlEndpoint(documentRegistryChannelFactory.Endpoint.Address.ToString())), new X509Certificate2(Utility.GetSSLCertificate()));

                // The extra endpoint behavior is attached only while gate debugging is on.
                if (DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.IsGateDebugging())
                    documentRegistryChannelFactory.Endpoint.Behaviors.Add(new MyEndpointBehavior());

                // SetBinding has to run before the patient branch, which looks for a
                // SymmetricSecurityBindingElement inside Endpoint.Binding cast to CustomBinding.
                // If the binding set here is not a CustomBinding with that element, that branch
                // throws NullReferenceException.
                Utility.SetBinding(documentRegistryChannelFactory.Endpoint);

                try
                {
                    DocumentRegistryPortType clientProxy = null;
                    if (certificatoPaziente != null)
                    {
                        // The factory's credentials must be a PatientClientCredentials instance.
                        // Any other type makes the cast yield null, and the next line then throws.
                        var patientCreds = documentRegistryChannelFactory.Credentials as PatientClientCredentials;

                        patientCreds.PatientCertificate = certificatoPaziente;

                        // The patient token is added as a signed endorsing supporting token before
                        // CreateChannel. Creating the first channel opens the factory and fixes
                        // its channel stack, so a token added afterwards would not reach the
                        // messages.
                        var securityBindingElement = (documentRegistryChannelFactory.Endpoint.Binding as System.ServiceModel.Channels.CustomBinding).Elements.Find<SymmetricSecurityBindingElement>();
                        var patientTokenParams = new PatientSecurityTokenParameters();
                        securityBindingElement.EndpointSupportingTokenParameters.SignedEndorsing.Add(patientTokenParams);

                        clientProxy = documentRegistryChannelFactory.CreateChannel();

                        // Only the certificate subject is logged, at debug level.
                        Logger.Debug(patientCreds.PatientCertificate.Subject);
                    }
                    else
                        clientProxy = documentRegistryChannelFactory.CreateChannel();

                    GetMetadataClinicalDocumentsRequest request = new GetMetadataClinicalDocumentsRequest(queryRequest);

                    GetMetadataClinicalDocumentsResponse getMetadataClinicalDocumentsResponse = clientProxy.GetMetadataClinicalDocuments(request);

                    System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(getMetadataClinicalDocumentsResponse.GetType());

                    String xml;
                    using (StringWriter textWriter = new StringWriter())
                    {
                        serializer.Serialize(textWriter, getMetadataClinicalDocumentsResponse);
                        xml = textWriter.ToString();
                    }

                    //Create XmlDocument object
                    XmlDocument xmlDocument = new XmlDocument();
                    //Load xml
                    xmlDocument.LoadXml(xml);
                    // The serialized response is saved as
                    // log\GetMetadataClinicalDocuments_Response.xml under the application folder,
                    // replacing the previous call's file. If that folder does not exist, Save
                    // throws and the call fails through the catch below even though the service
                    // answered.
                    xmlDocument.Save(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log", "GetMetadataClinicalDocuments_Response.xml"));

                    // Each entry has seven fields joined by '|', in the order IGUUID,
                    // RepositoryUniqueId, CreationTime, TypeCodeDescription, Availability,
                    // TypeCode, VersionNumber. For example, IGUUID "X1" and repository "R9" with
                    // nothing else found give "X1|R9|||||".
                    System.Collections.Generic.List<string> metaData = new System.Collections.Generic.List<string>();

                    string IGUUID = String.Empty;
                    string RepositoryUniqueId = String.Empty;
                    string CreationTime = String.Empty;
                    string TypeCodeDescription = String.Empty;
                    string Availability = String.Empty;
                    string TypeCode = String.Empty;
                    string VersionNumber = String.Empty;
                    foreach (RegistryObjectType registryObjectType in getMetadataClinicalDocumentsResponse.AdhocQueryResponse.RegistryObjectList)
                    {
                        // The fields are cleared for each object, so a value found for one
                        // document is never carried into the next document's entry.
                        IGUUID = String.Empty;
                        RepositoryUniqueId = String.Empty;
                        CreationTime = String.Empty;
                        TypeCodeDescription = String.Empty;
                        Availability = String.Empty;
                        TypeCode = String.Empty;
                        VersionNumber = String.Empty;
                        // Objects without ExternalIdentifier or Slot keep an empty IGUUID and
                        // therefore produce no entry.
                        if (registryObjectType.ExternalIdentifier != null && registryObjectType.Slot != null)
                        {
                            //La disponibilità di questa info è legata al ruolo dell'utente e dunque se nel medicare il documento viene oscurato
                            //tramite il ruolo medico non sarà possibile leggere la IGUUD, con ruolo amministrativo si
                            string oscurato = new string('*', registryObjectType.ExternalIdentifier[1].value?.Length ?? 0);
                            // The IGUUID is read by position from the second ExternalIdentifier. A
                            // value made only of '*' characters, as long as itself, is the masked
                            // form and is dropped: "****" equals the four-star string built above
                            // and leaves IGUUID empty.
                            if (!String.IsNullOrEmpty(registryObjectType.ExternalIdentifier[1].value) && registryObjectType.ExternalIdentifier[1].value != oscurato)
                            {
                                IGUUID = registryObjectType.ExternalIdentifier[1].value;
                            }

                            // Slots and classifications are read only when a usable IGUUID was
                            // found.
                            if (!String.IsNullOrEmpty(IGUUID))
                            {
                                foreach (SlotType1 slot in registryObjectType.Slot)
                                {
                                    // Slot names are compared after ToLower, so
                                    // "RepositoryUniqueId" and "repositoryuniqueid" both match.
                                    // Only the first value of a slot is taken, and a later slot
                                    // with the same name overwrites an earlier one.
                                    if (slot.name.ToLower() == "repositoryuniqueid" && slot.ValueList.Value.Length > 0)
                                    {
                                        RepositoryUniqueId = slot.ValueList.Value[0];
                                    }

                                    if (slot.name.ToLower() == "creationtime" && slot.ValueList.Value.Length > 0)
                                    {
                                        CreationTime = slot.ValueList.Value[0];
                                    }
                                    if (slot.name.ToLower() == "versionnumber" && slot.ValueList.Value.Length > 0)
                                    {
                                        VersionNumber = slot.ValueList.Value[0];
                                    }
                                }

                                if (registryObjectType.Classification != null)
                                {
                                    // The description is taken by position from the second
                                    // classification, whatever its scheme.
                                    TypeCodeDescription = registryObjectType.Classification[1].nodeRepresentation;
                                    foreach (ClassificationType classification in registryObjectType.Classification)
                                    {
                                        // Any scheme whose lower-cased text contains "statuscode"
                                        // sets Availability. With several matches, the last one
                                        // wins.
                                        if (classification.classificationScheme.ToLower().Contains("statuscode"))
                                        {
                                            Availability = classification.nodeRepresentation;
                                        }

                                        // For the scheme containing this fixed identifier,
                                        // TypeCode is the node representation with every
                                        // occurrence of the prefix removed, so
                                        // "2.16.840.1.113883.5.25.N" becomes "N".
                                        if (classification.classificationScheme.ToLower().Contains("f4f85eac-e6cb-4883-b524-f2705394840f"))
                                        {
                                            TypeCode = classification.nodeRepresentation.Replace("2.16.840.1.113883.5.25.", String.Empty);
                                        }
                                    }
                                }
                            }
                        }

                        // An entry is added only when both the IGUUID and the repository id are
                        // present, even if the other five fields are empty.
                        if (!String.IsNullOrEmpty(IGUUID) && !String.IsNullOrEmpty(RepositoryUniqueId))
                        {
                            metaData.Add(IGUUID + "|" + RepositoryUniqueId + "|" + CreationTime + "|" + TypeCodeDescription + "|" + Availability + "|" + TypeCode + "|" + VersionNumber);
                        }
                    }

                    // An empty list means no registry object met the conditions above, not that
                    // the call failed.
                    return metaData;
                }
                catch (System.Exception ex)
                {
                    Logger.Error(ex);

                    // The inner exception's message is preferred for MessageInspector.xmlResponse,
                    // so the finally block logs it as the response text.
                    if (ex.InnerException != null)
                        MessageInspector.xmlResponse = ex.InnerException.Message;
                    else
                        MessageInspector.xmlResponse = ex.Message;

                    // A FaultException wrapped as the inner exception is rethrown on its own, so
                    // callers catch the service fault directly. Any other inner exception is
                    // rethrown in place of its wrapper, and an exception without one is rethrown
                    // unchanged.
                    if (ex.InnerException is FaultException)
                    {
                        FaultException serviceFailure = (FaultException)ex.InnerException;
                        documentRegistryChannelFactory.Abort();
                        throw serviceFailure;
                    }
                    else
                    {
                        documentRegistryChannelFactory.Abort();

                        if (ex.InnerException != null)
                            throw ex.InnerException;
                        else
                            throw;
                    }
                }
                finally
                {
                    // Abort runs on success too, so the factory is never closed gracefully. After
                    // the catch has already aborted it, this second Abort has no further effect.
                    documentRegistryChannelFactory.Abort();

                    // Request and response texts are logged under the name of the running method,
                    // here GetMetaDataClinicalDocuments. They come from the static
                    // MessageInspector fields, which hold whatever was last written to them.
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "Lanvedor", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "Lanvedor", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                }
            }
        }

        /// <summary>
        /// Sends a LocateDocument request with the given string and returns the string the service
        /// puts in LocateDocumentResponse1. The setup, error handling and logging match
        /// GetMetaDataClinicalDocuments, but there is no patient certificate.
        /// </summary>
        public string LocateDocument(string locateDocument)
        {
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => { return sslPolicyErrors == SslPolicyErrors.None; };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            System.Configuration.Configuration config
                = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(
                    new ExeConfigurationFileMap { ExeConfigFilename = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lanvedor.config") },
                    ConfigurationUserLevel.None
                    );

            using (ConfigurationChannelFactory<DocumentRegistryPortType> documentRegistryChannelFactory = new ConfigurationChannelFactory<DocumentRegistryPortType>("DocumentRegistryPort", config, null))
            {
                documentRegistryChannelFactory.Credentials.ClientCertificate.Certificate = Main.CertificatoDiAutenticazione;

                documentRegistryChannelFactory.Credentials.ServiceCertificate.ScopedCertificates.Add(new Uri(Utility.GetSecurityX509URI(Main.CodiceASL)), new X509Certificate2(Utility.GetSSLCertificate()));
                documentRegistryChannelFactory.Credentials.ServiceCertificate.ScopedCertificates.Add(new Uri(Utility.GetUrlEndpoint(documentRegistryChannelFactory.Endpoint.Address.ToString())), new X509Certificate2(Utility.GetSSLCertificate()));

                if (DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.IsGateDebugging())
                    documentRegistryChannelFactory.Endpoint.Behaviors.Add(new MyEndpointBehavior());

                Utility.SetBinding(documentRegistryChannelFactory.Endpoint);

                try
                {
                    DocumentRegistryPortType clientProxy = documentRegistryChannelFactory.CreateChannel();
                    LocateDocumentRequest request = new LocateDocumentRequest(locateDocument);

                    LocateDocumentResponse locateDocumentResponse = clientProxy.LocateDocument(request);

                    return locateDocumentResponse.LocateDocumentResponse1;
                }
                catch (System.Exception ex)
                {
                    Logger.Error(ex);

                    if (ex.InnerException != null)
                        MessageInspector.xmlResponse = ex.InnerException.Message;
                    else
                        MessageInspector.xmlResponse = ex.Message;

                    if (ex.InnerException is FaultException)
                    {
                        FaultException serviceFailure = (FaultException)ex.InnerException;
                        documentRegistryChannelFactory.Abort();
                        throw serviceFailure;
                    }
                    else
                    {
                        documentRegistryChannelFactory.Abort();

                        if (ex.InnerException != null)
                            throw ex.InnerException;
                        else
                            throw;
                    }
                }
                finally
                {
                    documentRegistryChannelFactory.Abort();

                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "Lanvedor", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "Lanvedor", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                }
            }
        }

        /// <summary>
        /// Returns the AdhocQueryResponse for one document, or null if the service sends no
        /// response object.
        /// </summary>
        public AdhocQueryResponse GetMetaDataClinicalDocument(string locateDocument)
        {
            // The setup matches the other calls. There is no patient branch, and the string is the
            // request's only constructor argument.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => { return sslPolicyErrors == SslPolicyErrors.None; };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            System.Configuration.Configuration config
                = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(
                    new ExeConfigurationFileMap { ExeConfigFilename = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lanvedor.config") },
                    ConfigurationUserLevel.None
                    );

            using (ConfigurationChannelFactory<DocumentRegistryPortType> documentRegistryChannelFactory = new ConfigurationChannelFactory<DocumentRegistryPortType>("DocumentRegistryPort", config, null))
            {
                documentRegistryChannelFactory.Credentials.ClientCertificate.Certificate = Main.CertificatoDiAutenticazione;

                documentRegistryChannelFactory.Credentials.ServiceCertificate.ScopedCertificates.Add(new Uri(Utility.GetSecurityX509URI(Main.CodiceASL)), new X509Certificate2(Utility.GetSSLCertificate()));
                documentRegistryChannelFactory.Credentials.ServiceCertificate.ScopedCertificates.Add(new Uri(Utility.GetUrlEndpoint(documentRegistryChannelFactory.Endpoint.Address.ToString())), new X509Certificate2(Utility.GetSSLCertificate()));

                if (DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.IsGateDebugging())
                    documentRegistryChannelFactory.Endpoint.Behaviors.Add(new MyEndpointBehavior());

                Utility.SetBinding(documentRegistryChannelFactory.Endpoint);

                try
                {
                    DocumentRegistryPortType clientProxy = documentRegistryChannelFactory.CreateChannel();
                    GetMetadataClinicalDocumentRequest request = new GetMetadataClinicalDocumentRequest(locateDocument);

                    GetMetadataClinicalDocumentResponse getMetadataClinicalDocumentResponse = clientProxy.GetMetadataClinicalDocument(request);

                    return getMetadataClinicalDocumentResponse?.AdhocQueryResponse;
                }
                catch (System.Exception ex)
                {
                    Logger.Error(ex);

                    if (ex.InnerException != null)
                        MessageInspector.xmlResponse = ex.InnerException.Message;
                    else
                        MessageInspector.xmlResponse = ex.Message;

                    if (ex.InnerException is FaultException)
                    {
                        FaultException serviceFailure = (FaultException)ex.InnerException;
                        documentRegistryChannelFactory.Abort();
                        throw serviceFailure;
                    }
                    else
                    {
                        documentRegistryChannelFactory.Abort();

                        if (ex.InnerException != null)
                            throw ex.InnerException;
                        else
                            throw;
                    }
                }
                finally
                {
                    documentRegistryChannelFactory.Abort();

                    // GetCurrentMethod yields GetMetaDataClinicalDocument here, in the singular,
                    // and that is the name passed to both log calls.
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "Lanvedor", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "Lanvedor", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                }
            }
        }
    }
}
