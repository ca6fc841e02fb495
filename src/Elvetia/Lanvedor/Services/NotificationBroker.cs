/*
 * Fetches notifications from a notification broker service over WCF, using the endpoint named
 * NotificationBrokerPort in Lanvedor.config. GetNotification applies the same process-wide TLS
 * settings and the same credentials as the other service classes: Main's static authentication
 * certificate and the certificate from Utility.GetSSLCertificate. It then calls GetNotifications
 * once. Failures surface as the wrapped exception when there is one. The request and response text
 * in MessageInspector is logged under the method name in every case.
 */
using DAO.Millewin;
using Elvetia.Lanvedor.Services.NotificationBrokerReference;
using System;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Configuration;

namespace Elvetia.Lanvedor.Services
{
  public class NotificationBroker
  {
    private Main main { get; set; }

    internal NotificationBroker(Main lanvedorMain)
    {
      main = lanvedorMain;
    }

    public NotificationMessage[] GetNotification(NotificationRequest request)
    {
      // Convalido il certificato del server
      ServicePointManager.ServerCertificateValidationCallback =
              (new RemoteCertificateValidationCallback(
              (sender, certificate, chain, policyErrors) =>
              {
                // Assigning to ServicePointManager replaces the callback for the whole process. A
                // server certificate passes only when no policy error is reported.
                return policyErrors == SslPolicyErrors.None;
              }));

      ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;

      System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(new System.Configuration.ExeConfigurationFileMap() { ExeConfigFilename = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lanvedor.config") }, System.Configuration.ConfigurationUserLevel.None);
      using (ConfigurationChannelFactory<INotificationBroker> notificationBrokerChannelFactory = new ConfigurationChannelFactory<INotificationBroker>("NotificationBrokerPort", config, null))
      {
        notificationBrokerChannelFactory.Credentials.ClientCertificate.Certificate = Main.CertificatoDiAutenticazione;
        // Main.CodiceASL and Main.CertificatoDiAutenticazione come from
        // Main.InizializzaLanvedorServices, which has to have run first.
        notificationBrokerChannelFactory.Credentials.ServiceCertificate.ScopedCertificates.Add(new Uri(Utility.GetSecurityX509URI(Main.CodiceASL)), new System.Security.Cryptography.X509Certificates.X509Certificate2(Utility.GetSSLCertificate()));
        notificationBrokerChannelFactory.Credentials.ServiceCertificate.ScopedCertificates.Add(new Uri(Utility.GetUrlEndpoint(notificationBrokerChannelFactory.Endpoint.Address.ToString())), new System.Security.Cryptography.X509Certificates.X509Certificate2(Utility.GetSSLCertificate()));

        if (ManagerProxy.getInstance().DebugMessageManager.IsGateDebugging())
        {
          notificationBrokerChannelFactory.Endpoint.Behaviors.Add(new MyEndpointBehavior());
        }

        Utility.SetBinding(notificationBrokerChannelFactory.Endpoint);

        try
        {
          INotificationBroker channel = notificationBrokerChannelFactory.CreateChannel();
          NotificationResponse response = channel.GetNotifications(request);

          // A null response gives null, so callers must handle null as well as an empty array.
          return response?.NotificationMessages;
        }
        catch (Exception exc)
        {
          if (exc.InnerException != null)
            MessageInspector.xmlResponse = exc.InnerException.Message;
          else
            MessageInspector.xmlResponse = exc.Message;

          // A wrapped FaultException or other inner exception is thrown in place of its wrapper.
          // With no inner exception, the original is rethrown.
          if (exc.InnerException is FaultException)
          {
            var inner = (FaultException)exc.InnerException;
            notificationBrokerChannelFactory.Abort();
            throw inner;
          }

          notificationBrokerChannelFactory.Abort();
          if (exc.InnerException != null)
            throw exc.InnerException;

          throw;
        }
        finally
        {
          // The log entries are written under GetNotification after the factory is aborted, on
          // success and failure alike.
          notificationBrokerChannelFactory.Abort();
          ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "Lanvedor", MethodBase.GetCurrentMethod().Name
            , ".xml", false);
          ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "Lanvedor", MethodBase.GetCurrentMethod().Name
            , ".xml", false);
        }
      }
    }
  }
}
