/*
 * Calls the document repository web service over WCF to upload a document and to download one by
 * its document id and repository id. Each call builds its own ConfigurationChannelFactory for the
 * "DocumentRepositoryPort" endpoint from Lanvedor.config, with the same certificate, binding,
 * error and logging steps as the registry calls. The download can carry a patient certificate as
 * an extra signed endorsing token, supplied by the caller or obtained through CertificateManager
 * in retrieveDocumentWithPatientCertificate.
 */
using log4net;
using Elvetia.Security;
using Elvetia.Lanvedor.Services.DocumentRepositoryReference;
using System;
using System.Configuration;
using System.IdentityModel.Selectors;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Security.Tokens;
using System.Xml.Serialization;

namespace Elvetia.Lanvedor.Services
{
    public class DocumentRepository
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(DocumentRepository));

        // variabile di appoggio con tutti i parametri Main
        private Main main { get; set; }

        internal DocumentRepository(Main lanvedorMain)
        {
            main = lanvedorMain;
        }

        /// <summary>
        /// Sends the bytes in a ProvideDocumentRequest and returns the DocumentID from the
        /// response; a null response object gives null.
        /// </summary>
        public string provideDocument(byte[] document)
        {
            // These settings are process-wide and overwrite whatever any earlier call set.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => { return sslPolicyErrors == SslPolicyErrors.None; };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            // Lanvedor.config is resolved against the application folder.
            System.Configuration.Configuration config
                = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(
                    new ExeConfigurationFileMap { ExeConfigFilename = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lanvedor.config") },
                    ConfigurationUserLevel.None
                    );

            using (ConfigurationChannelFactory<DocumentRepositoryPortType> documentRepositoryChannelFactory = new ConfigurationChannelFactory<DocumentRepositoryPortType>("DocumentRepositoryPort", config, null))
            {
                documentRepositoryChannelFactory.Credentials.ClientCertificate.Certificate = Main.CertificatoDiAutenticazione;


                // As in the registry, one service certificate is registered under both the
                // CodiceASL scope and the endpoint scope. Two equal Uris make the second Add throw
                // ArgumentException.
                documentRepositoryChannelFactory.Credentials.ServiceCertificate.ScopedCertificates.Add(new Uri(Utility.GetSecurityX509URI(Main.CodiceASL)), new X509Certificate2(Utility.GetSSLCertificate()));
                documentRepositoryChannelFactory.Credentials.ServiceCertificate.ScopedCertificates.Add(new Uri(Utility.GetUrlEndpoint(documentRepositoryChannelFactory.Endpoint.Address.ToString())), new X509Certificate2(Utility.GetSSLCertificate()));

                if (DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.IsGateDebugging())
                    documentRepositoryChannelFactory.Endpoint.Behaviors.Add(new MyEndpointBehavior());

                // SetBinding must run before the patient branch of retrieveDocument looks up the
                // SymmetricSecurityBindingElement in the CustomBinding.
                Utility.SetBinding(documentRepositoryChannelFactory.Endpoint);

                try
                {
                    DocumentRepositoryPortType clientProxy = documentRepositoryChannelFactory.CreateChannel();
                    ProvideDocumentRequest request = new ProvideDocumentRequest(new ProvideDocumentRequestType { Document = document });

                    ProvideDocumentResponse provideDocumentResponse = clientProxy.ProvideDocument(request);

                    return provideDocumentResponse?.ProvideDocumentResponse1.DocumentID;
                }
                catch (System.Exception ex)
                {
                    Logger.Error(ex);
                    // Unlike the registry calls, only the outer exception's message is stored for
                    // the response log, even when an inner exception exists.
                    MessageInspector.xmlResponse = ex.Message;

                    // A wrapped FaultException is rethrown on its own. Other inner exceptions
                    // replace their wrapper, and an exception without one is rethrown as is.
                    if (ex.InnerException is FaultException)
                    {
                        FaultException serviceFailure = (FaultException)ex.InnerException;
                        documentRepositoryChannelFactory.Abort();
                        throw serviceFailure;
                    }
                    else
                    {
                        documentRepositoryChannelFactory.Abort();

                        if (ex.InnerException != null)
                            throw ex.InnerException;
                        else
                            throw;
                    }
                }
                finally
                {
                    // Abort runs after success and failure alike. On failure, the catch's earlier
                    // Abort makes this one have no further effect.
                    documentRepositoryChannelFactory.Abort();

                    // GetCurrentMethod gives provideDocument here, and that is the name passed for
                    // both log entries.
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "Lanvedor", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "Lanvedor", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                }
            }
        }

        /// <summary>
        /// Gets the patient certificate through CertificateManager.GetCertificateWithGui for
        /// enTipoCertificato.CIE and delegates to retrieveDocument. A null certificate leads to the
        /// plain download.
        /// </summary>
        public byte[] retrieveDocumentWithPatientCertificate(string documentId, string repositoryId)
        {
            X509Certificate2 certificatoPaziente = CertificateManager.GetCertificateWithGui(enTipoCertificato.CIE);

            return retrieveDocument(documentId, repositoryId, certificatoPaziente);
        }

        /// <summary>
        /// Downloads the document identified by documentId within repositoryId and returns its
        /// bytes, or null when RetrieveDocumentResponse1 is null.
        /// </summary>
        public byte[] retrieveDocument(string documentId, string repositoryId, X509Certificate2 certificatoPaziente = null)
        {
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => { return sslPolicyErrors == SslPolicyErrors.None; };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            System.Configuration.Configuration config
                = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(
                    new ExeConfigurationFileMap { ExeConfigFilename = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lanvedor.config") },
                    ConfigurationUserLevel.None
                    );

            using (ConfigurationChannelFactory<DocumentRepositoryPortType> documentRepositoryChannelFactory = new ConfigurationChannelFactory<DocumentRepositoryPortType>("DocumentRepositoryPort", config, null))
            {
                documentRepositoryChannelFactory.Credentials.ClientCertificate.Certificate = Main.CertificatoDiAutenticazione;

                documentRepositoryChannelFactory.Credentials.ServiceCertificate.ScopedCertificates.Add(new Uri(Utility.GetSecurityX509URI(Main.CodiceASL)), new X509Certificate2(Utility.GetSSLCertificate()));
                documentRepositoryChannelFactory.Credentials.ServiceCertificate.ScopedCertificates.Add(new Uri(Utility.GetUrlEndpoint(documentRepositoryChannelFactory.Endpoint.Address.ToString())), new X509Certificate2(Utility.GetSSLCertificate()));

                if (DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.IsGateDebugging())
                    documentRepositoryChannelFactory.Endpoint.Behaviors.Add(new MyEndpointBehavior());

                Utility.SetBinding(documentRepositoryChannelFactory.Endpoint);

                try
                {
                    DocumentRepositoryPortType clientProxy = null;
                    if (certificatoPaziente != null)
                    {
                        // The factory credentials must be a PatientClientCredentials instance, or
                        // the cast yields null and the next line throws. The token parameters
                        // below must be added before CreateChannel opens the factory.
                        var patientCreds = documentRepositoryChannelFactory.Credentials as PatientClientCredentials;

                        patientCreds.PatientCertificate = certificatoPaziente;

                        var securityBindingElement = (documentRepositoryChannelFactory.Endpoint.Binding as System.ServiceModel.Channels.CustomBinding).Elements.Find<SymmetricSecurityBindingElement>();
                        var patientTokenParams = new PatientSecurityTokenParameters();
                        securityBindingElement.EndpointSupportingTokenParameters.SignedEndorsing.Add(patientTokenParams);

                        clientProxy = documentRepositoryChannelFactory.CreateChannel();

                        // Logs the certificate's FriendlyName at debug level, whereas the registry
                        // call logs the Subject.
                        Logger.Debug(patientCreds.PatientCertificate.FriendlyName);
                    }
                    else
                        clientProxy = documentRepositoryChannelFactory.CreateChannel();

                    // Both ids go into the request exactly as given.
                    RetrieveDocumentRequest request = new RetrieveDocumentRequest(new RetrieveDocumentRequestType { DocumentID = documentId, RepositoryID = repositoryId });

                    RetrieveDocumentResponse retrieveDocumentResponse = clientProxy.RetrieveDocument(request);

                    return retrieveDocumentResponse.RetrieveDocumentResponse1?.Document;
                }
                catch (System.Exception ex)
                {
                    Logger.Error(ex);
                    MessageInspector.xmlResponse = ex.Message;

                    if (ex.InnerException is FaultException)
                    {
                        FaultException serviceFailure = (FaultException)ex.InnerException;
                        documentRepositoryChannelFactory.Abort();
                        throw serviceFailure;
                    }
                    else
                    {
                        documentRepositoryChannelFactory.Abort();

                        if (ex.InnerException != null)
                            throw ex.InnerException;
                        else
                            throw;
                    }
                }
                finally
                {
                    documentRepositoryChannelFactory.Abort();

                    // The method name logged is retrieveDocument, also for calls made through
                    // retrieveDocumentWithPatientCertificate.
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "Lanvedor", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "Lanvedor", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                }
            }
        }
    }
}
