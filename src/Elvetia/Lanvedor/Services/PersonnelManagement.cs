/*
 * Calls the PersonnelManagement web service through a WCF channel built from an endpoint in
 * Lanvedor.config, either to map a fiscal code to a regional code or to save an own-responsibility
 * document. Both methods run the same sequence: set a process-wide server certificate check and
 * TLS versions, load the configuration, set client and service certificates from Main's static
 * state, optionally attach the capturing behavior, apply the shared binding, make one call, and
 * finally abort the factory and log the captured request and response. Main must already be
 * initialized so its certificate and ASL code are set.
 */
using System;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using log4net;

namespace Elvetia.Lanvedor.Services
{
    using DAO.Millewin;
    using System.Security;

    /// <summary>
    /// Metodi per la gestione del personale
    /// </summary>
    public class PersonnelManagement
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(PersonnelManagement));

        /// <summary>
        /// Main
        /// </summary>
        private Main main { get; set; }

        /// <summary>
        /// Dato il codice fiscale di un utente che opera all’interno del sistema, restituisce il codice regionale
        /// </summary>
        /// <param name="codiceFiscale"></param>
        /// <returns></returns>
        public string GetCodiceRegionale(string codiceFiscale)
        {
            // ServicePointManager makes this callback global for the AppDomain, replacing any
            // previous one. It accepts a certificate that passes normal validation, or, when
            // errors are reported, one whose thumbprint equals that of the certificate from
            // Utility.GetSSLCertificate; a null certificate with errors is rejected.
            System.Net.ServicePointManager.ServerCertificateValidationCallback =
                new System.Net.Security.RemoteCertificateValidationCallback(
                    (sender, certificate, chain, sslPolicyErrors) =>
                        sslPolicyErrors == System.Net.Security.SslPolicyErrors.None
                        || (certificate != null
                            && new System.Security.Cryptography.X509Certificates.X509Certificate2(Utility.GetSSLCertificate()).Thumbprint
                                == new System.Security.Cryptography.X509Certificates.X509Certificate2(certificate).Thumbprint));

            // Also global: enables TLS 1.0, 1.1 and 1.2 for every later connection in the process.
            System.Net.ServicePointManager.SecurityProtocol =
                System.Net.SecurityProtocolType.Tls
                    | System.Net.SecurityProtocolType.Tls11
                    | System.Net.SecurityProtocolType.Tls12;

            Logger.Debug("Inizio GetCodiceRegionale.");

            ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
            // The path comes from the application base, not the current directory, which the
            // signing calls change while they run.
            string nameConfigurationFile = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lanvedor.config");
            fileMap.ExeConfigFilename = nameConfigurationFile;
            // Opens Lanvedor.config as if it were the application's own configuration file,
            // without user-level files.
            Configuration config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);

            Logger.Debug("Configuration inizializzata.");

            // The endpoint named "PersonnelManagementServiceGateway" must exist in
            // Lanvedor.config, or the factory constructor throws.
            using (var pmChannelFactory = new ConfigurationChannelFactory<PersonnelManagementReference.PersonnelManagementGateway>("PersonnelManagementServiceGateway", config, null))
            {
                Logger.Debug("creato PersonnelManagementChannelFactory");

                // CertificatoDiAutenticazione is static on Main, so the certificate set at
                // initialization is shared by every instance of this class.
                pmChannelFactory.Credentials.ClientCertificate.Certificate = Main.CertificatoDiAutenticazione;
                Logger.Debug("Recuperato certificato di autenticazione.");
                //If you have a custom policy, you must select the correct certificate in this section
                pmChannelFactory.Credentials.ServiceCertificate.ScopedCertificates.Add(new Uri(Utility.GetSecurityX509URI(Main.CodiceASL)), new System.Security.Cryptography.X509Certificates.X509Certificate2(Utility.GetSSLCertificate()));
                // Together with the line above, maps both the ASL security URI and the endpoint's
                // URL to the same certificate from Utility.GetSSLCertificate, which WCF uses as
                // the service certificate for those addresses.
                pmChannelFactory.Credentials.ServiceCertificate.ScopedCertificates.Add(new Uri(Utility.GetUrlEndpoint(pmChannelFactory.Endpoint.Address.ToString())), new System.Security.Cryptography.X509Certificates.X509Certificate2(Utility.GetSSLCertificate()));

                // The capturing behavior is attached only while gate debugging is on; otherwise
                // MessageInspector.xmlRequest is not refreshed, and the finally block logs
                // whatever an earlier call left there.
                if (ManagerProxy.getInstance().DebugMessageManager.IsGateDebugging())
                {
                    pmChannelFactory.Endpoint.Behaviors.Add(new MyEndpointBehavior());
                }

                // Utility.SetBinding adjusts the endpoint's binding and has to run before
                // CreateChannel, because the channel is built from the endpoint as it stands at
                // that moment.
                Utility.SetBinding(pmChannelFactory.Endpoint);

                try
                {
                    var service = pmChannelFactory.CreateChannel();

                    var identifyPersonnelRequest = new PersonnelManagementReference.IdentifyPersonnelRequest(codiceFiscale);
                    var response = service.IdentifyPersonnel(identifyPersonnelRequest);
                    var personnel = response.IdentifyPersonnelResult;

                    // A null IdentifyPersonnelResult is returned as null; otherwise the record's
                    // OID is what the caller receives as the regional code.
                    return (personnel != null) ? personnel.OID : null;
                }
                catch (Exception ex)
                {
                    // The captured response is replaced with the error text, preferring the inner
                    // exception's message, so the log written in finally records why the call
                    // failed.
                    Logger.Error(ex);
                    if (ex.InnerException != null)
                        MessageInspector.xmlResponse = ex.InnerException.Message;
                    else
                        MessageInspector.xmlResponse = ex.Message;

                    // A FaultException held as the inner exception is thrown unwrapped, any other
                    // inner exception is also thrown in place of its wrapper, and an exception
                    // without one is rethrown as it is.
                    if (ex.InnerException is FaultException)
                    {
                        var faultException = (FaultException)ex.InnerException;
                        pmChannelFactory.Abort();
                        throw faultException;
                    }
                    pmChannelFactory.Abort();
                    if (ex.InnerException != null)
                        throw ex.InnerException;
                    else
                        throw;
                }
                finally
                {
                    // Runs on success and failure alike: the factory is aborted rather than
                    // closed, and request and response are logged under the current method's name,
                    // here GetCodiceRegionale.
                    pmChannelFactory.Abort();
                    ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "Lanvedor", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "Lanvedor", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                }
            }
        }

        /// <summary>
        /// Salva il documento di presa in carico da parte degli utenti della propria ASL
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        public bool SaveOwnResponsabilityOperator(byte[] document)
        {
            // Same global certificate callback and TLS settings as GetCodiceRegionale, reinstalled
            // on each call.
            System.Net.ServicePointManager.ServerCertificateValidationCallback =
                new System.Net.Security.RemoteCertificateValidationCallback(
                    (sender, certificate, chain, sslPolicyErrors) =>
                        sslPolicyErrors == System.Net.Security.SslPolicyErrors.None
                        || (certificate != null
                            && new System.Security.Cryptography.X509Certificates.X509Certificate2(Utility.GetSSLCertificate()).Thumbprint
                                == new System.Security.Cryptography.X509Certificates.X509Certificate2(certificate).Thumbprint));

            System.Net.ServicePointManager.SecurityProtocol =
                    System.Net.SecurityProtocolType.Tls
                    | System.Net.SecurityProtocolType.Tls11
                    | System.Net.SecurityProtocolType.Tls12;

            ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
            // Lanvedor.config is resolved against the application base, as in GetCodiceRegionale.
            string nameConfigurationFile = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lanvedor.config");
            fileMap.ExeConfigFilename = nameConfigurationFile;
            Configuration config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);

            using (var pmChannelFactory = new ConfigurationChannelFactory<PersonnelManagementReference.PersonnelManagementGateway>("PersonnelManagementServiceGateway", config, null))
            {
                // Credentials, scoped certificates, the optional capture behavior and the binding
                // are set up exactly as in GetCodiceRegionale.
                pmChannelFactory.Credentials.ClientCertificate.Certificate = Main.CertificatoDiAutenticazione;

                //If you have a custom policy, you must select the correct certificate in this section
                pmChannelFactory.Credentials.ServiceCertificate.ScopedCertificates.Add(new Uri(Utility.GetSecurityX509URI(Main.CodiceASL)), new System.Security.Cryptography.X509Certificates.X509Certificate2(Utility.GetSSLCertificate()));
                pmChannelFactory.Credentials.ServiceCertificate.ScopedCertificates.Add(new Uri(Utility.GetUrlEndpoint(pmChannelFactory.Endpoint.Address.ToString())), new System.Security.Cryptography.X509Certificates.X509Certificate2(Utility.GetSSLCertificate()));

                if (ManagerProxy.getInstance().DebugMessageManager.IsGateDebugging())
                {
                    pmChannelFactory.Endpoint.Behaviors.Add(new MyEndpointBehavior());
                }

                Utility.SetBinding(pmChannelFactory.Endpoint);

                try
                {
                    var service = pmChannelFactory.CreateChannel();
                    var saveOwnResponsibilityOperatorRequest = new PersonnelManagementReference.SaveOwnResponsibilityOperatorRequest(document);
                    var response = service.SaveOwnResponsibilityOperator(saveOwnResponsibilityOperatorRequest);

                    // Returns the service's own result flag; a failure raised as an exception
                    // takes the catch path below instead.
                    return response.OwnResponsibilityOperatorResult;
                }
                catch (Exception ex)
                {
                    // Error handling, rethrow rules and the final abort and logging match
                    // GetCodiceRegionale, with this method's name in the log.
                    Logger.Error(ex);
                    if (ex.InnerException != null)
                        MessageInspector.xmlResponse = ex.InnerException.Message;
                    else
                        MessageInspector.xmlResponse = ex.Message;

                    if (ex.InnerException is FaultException)
                    {
                        var faultException = (FaultException)ex.InnerException;
                        pmChannelFactory.Abort();
                        throw faultException;
                    }

                    pmChannelFactory.Abort();
                    if (ex.InnerException != null)
                        throw ex.InnerException;
                    else
                        throw;
                }
                finally
                {
                    pmChannelFactory.Abort();
                    ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "Lanvedor", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "Lanvedor", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                }
            }
        }

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="lanvedorMain">Main</param>
        internal PersonnelManagement(Main lanvedorMain)
        {
            // Keeps the Main this instance was created with; the service calls themselves read
            // only Main's static members.
            this.main = lanvedorMain;
        }
    }
}
