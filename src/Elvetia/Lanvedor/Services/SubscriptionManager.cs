/*
 * Fetches the subscriptions held for a subscriber ID from the SubscriptionManager web service,
 * using the same channel setup as PersonnelManagement: a process-wide certificate check and TLS
 * versions, the endpoint from Lanvedor.config, client and service certificates from Main's static
 * state, optional message capture, the shared binding, one call, then an unconditional abort with
 * debug logging of the captured exchange.
 */
using System;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using Elvetia.Lanvedor.Services;
using Elvetia.Lanvedor.Services.SubscriptionManagerReference;
using log4net;

namespace Elvetia.Lanvedor.Services
{
    using DAO.Millewin;

    /// <summary>
    /// Gestione del servizio SubscriptionManager
    /// Svolgo le seguenti operazioni:
    /// Restituisce tutte le autorizzazioni date dal paziente ad un suo delegato, 
    /// contenenti un intervallo di date che ricade nella data corrente.
    /// </summary> 
    public class SubscriptionManager
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(SubscriptionManager));

        /// <summary>
        /// Main
        /// </summary>
        private Main main { get; set; }

        /// <summary>
        /// Restituisce tutte le autorizzazioni date dal paziente ad un suo delegato, 
        /// contenenti un intervallo di date che ricade nella data corrente.
        /// </summary>
        /// <param name="subscriberId"></param>
        /// <returns></returns>
        public SubscriptionManagerReference.Subscription[] GetSubscriptions(string subscriberId)
        {
            // Replaces the AppDomain-wide callback: a certificate with validation errors is still
            // accepted when its thumbprint matches that of Utility.GetSSLCertificate, and a null
            // certificate passes only when there are no errors.
            System.Net.ServicePointManager.ServerCertificateValidationCallback =
               new System.Net.Security.RemoteCertificateValidationCallback(
                   (sender, certificate, chain, sslPolicyErrors) =>
                       sslPolicyErrors == System.Net.Security.SslPolicyErrors.None
                       || (certificate != null
                           && new System.Security.Cryptography.X509Certificates.X509Certificate2(Utility.GetSSLCertificate()).Thumbprint
                               == new System.Security.Cryptography.X509Certificates.X509Certificate2(certificate).Thumbprint));

            // Enables TLS 1.0, 1.1 and 1.2 for all later connections in the process.
            System.Net.ServicePointManager.SecurityProtocol =
                System.Net.SecurityProtocolType.Tls
                    | System.Net.SecurityProtocolType.Tls11
                    | System.Net.SecurityProtocolType.Tls12;

            ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
            // Lanvedor.config is read from the application folder, whatever the current directory.
            string nameConfigurationFile = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lanvedor.config");
            fileMap.ExeConfigFilename = nameConfigurationFile;
            Configuration config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);

            // The endpoint is looked up by the name "SubscriptionManagerPort" in Lanvedor.config.
            using (var subscriptionManagerChannelFactory = new ConfigurationChannelFactory<ISubscriptionManager>("SubscriptionManagerPort", config, null))
            {
                // Uses the static authentication certificate from Main, so Main must have been
                // initialized before this call.
                subscriptionManagerChannelFactory.Credentials.ClientCertificate.Certificate = Main.CertificatoDiAutenticazione;

                //If you have a custom policy, you must select the correct certificate in this section
                subscriptionManagerChannelFactory.Credentials.ServiceCertificate.ScopedCertificates.Add(new Uri(Utility.GetSecurityX509URI(Main.CodiceASL)), new System.Security.Cryptography.X509Certificates.X509Certificate2(Utility.GetSSLCertificate()));
                // Together with the line above, maps both the ASL security URI and the endpoint
                // URL to the certificate from Utility.GetSSLCertificate.
                subscriptionManagerChannelFactory.Credentials.ServiceCertificate.ScopedCertificates.Add(new Uri(Utility.GetUrlEndpoint(subscriptionManagerChannelFactory.Endpoint.Address.ToString())), new System.Security.Cryptography.X509Certificates.X509Certificate2(Utility.GetSSLCertificate()));

                // Without gate debugging no inspector is attached, so the logged request text is
                // left over from an earlier call or is still empty.
                if (ManagerProxy.getInstance().DebugMessageManager.IsGateDebugging())
                {
                    subscriptionManagerChannelFactory.Endpoint.Behaviors.Add(new MyEndpointBehavior());
                }

                Utility.SetBinding(subscriptionManagerChannelFactory.Endpoint);

                try
                {
                    var service = subscriptionManagerChannelFactory.CreateChannel();
                    // Only SubscriberID is set on the request before the call.
                    var getsubscriptionsRequest = new SubscriptionsRequest();
                    getsubscriptionsRequest.SubscriberID = subscriberId;
                    var response = service.GetSubscriptions(getsubscriptionsRequest);

                    // A null response yields null; otherwise the Subscriptions array is returned
                    // as the service sent it, which may itself be null.
                    return (response != null) ? response.Subscriptions : null;
                }
                catch (Exception ex)
                {
                    // The captured response is overwritten with the error message, preferring the
                    // inner exception's, and then the inner exception, FaultException or not, is
                    // thrown in place of its wrapper.
                    Logger.Error(ex);
                    if (ex.InnerException != null)
                        MessageInspector.xmlResponse = ex.InnerException.Message;
                    else
                        MessageInspector.xmlResponse = ex.Message;

                    if (ex.InnerException is FaultException)
                    {
                        var faultException = (FaultException)ex.InnerException;
                        subscriptionManagerChannelFactory.Abort();
                        throw faultException;
                    }
                    subscriptionManagerChannelFactory.Abort();
                    if (ex.InnerException != null)
                        throw ex.InnerException;
                    else
                        throw;
                }
                finally
                {
                    // Runs on every path: aborts the factory and logs the exchange under the name
                    // GetSubscriptions.
                    subscriptionManagerChannelFactory.Abort();
                    ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "Lanvedor", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "Lanvedor", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                }
            }
        }

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="lanvedorMain"></param>
        internal SubscriptionManager(Main lanvedorMain)
        {
            // Stores the Main passed in; GetSubscriptions itself reads only Main's static members.
            this.main = lanvedorMain;
        }
    }
}
