/*
 * Looks up a patient's personal data by tax code through a WCF gateway configured as
 * PatientIdentityServiceGateway in Lanvedor.config. identifyPatient follows the same steps as the
 * other service classes: process-wide TLS settings, Main's static authentication certificate, the
 * certificate from Utility.GetSSLCertificate for two URIs, optional debug behavior, then a single
 * call. Unlike them, it also writes failures to its own log4net logger before passing them on.
 */
using DAO.Millewin;
using log4net;
using Elvetia.Lanvedor.Services.PatientIdentityReference;
using System;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;

namespace Elvetia.Lanvedor.Services
{
  public class PatientIdentity
  {
    private Main main { get; set; }

    internal PatientIdentity(Main lanvedorMain)
    {
      main = lanvedorMain;
    }

    /// <summary>
    /// This logger is obtained by type and is separate from the one Main takes from the
    /// LanvedorMedir repository.
    /// </summary>
    private static ILog Logger = LogManager.GetLogger(typeof(PatientIdentity));

    /// <summary>
    /// Restituisce i dati anagrafici dell'assistito partendo dal suo CodFis
    /// </summary>
    /// <param name="codiceFiscale">Codice fiscale corrispondente all'assistito di cui richiedere le informazioni</param>
    /// <returns>Gli estremi anagrafici</returns>
    public Patient identifyPatient(string codiceFiscale)
    {
      // Convalido il certificato del server
      ServicePointManager.ServerCertificateValidationCallback =
              (new RemoteCertificateValidationCallback(
              (sender, certificate, chain, policyErrors) =>
              {
                // This replaces the process-wide callback; only server certificates with no policy
                // error pass.
                return policyErrors == SslPolicyErrors.None;
              }));

      ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;

      // Configuration is read from the application folder, just as for the INPS and notification
      // calls.
      System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(new System.Configuration.ExeConfigurationFileMap() { ExeConfigFilename = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lanvedor.config") }, System.Configuration.ConfigurationUserLevel.None);
      using (ConfigurationChannelFactory<PatientManagementGateway> patientIdentityChannelFactory = new ConfigurationChannelFactory<PatientManagementGateway>("PatientIdentityServiceGateway", config, null))
      {
        // Main.InizializzaLanvedorServices has to have run so that this certificate and
        // Main.CodiceASL are set.
        patientIdentityChannelFactory.Credentials.ClientCertificate.Certificate = Main.CertificatoDiAutenticazione;
        patientIdentityChannelFactory.Credentials.ServiceCertificate.ScopedCertificates.Add(new Uri(Utility.GetSecurityX509URI(Main.CodiceASL)), new System.Security.Cryptography.X509Certificates.X509Certificate2(Utility.GetSSLCertificate()));
        patientIdentityChannelFactory.Credentials.ServiceCertificate.ScopedCertificates.Add(new Uri(Utility.GetUrlEndpoint(patientIdentityChannelFactory.Endpoint.Address.ToString())), new System.Security.Cryptography.X509Certificates.X509Certificate2(Utility.GetSSLCertificate()));

        if (ManagerProxy.getInstance().DebugMessageManager.IsGateDebugging())
        {
          patientIdentityChannelFactory.Endpoint.Behaviors.Add(new MyEndpointBehavior());
        }

        Utility.SetBinding(patientIdentityChannelFactory.Endpoint);

        try
        {
          PatientManagementGateway channel = patientIdentityChannelFactory.CreateChannel();

          // The tax code is upper-cased before sending. A null codiceFiscale makes ToUpper throw
          // inside the try, so it is logged and rethrown like a service error.
          IdentifyPatientRequest identifyPatientRequest = new IdentifyPatientRequest(codiceFiscale.ToUpper());
          IdentifyPatientResponse identifyPatientResponse = channel.IdentifyPatient(identifyPatientRequest);

          // Returns null when the service gives no response.
          return identifyPatientResponse?.IdentifyPatientResult;
        }
        catch (Exception exc)
        {
          // The exception is logged to log4net before it is translated.
          Logger.Error(exc);
          if (exc.InnerException != null)
            MessageInspector.xmlResponse = exc.InnerException.Message;
          else
            MessageInspector.xmlResponse = exc.Message;

          // Wrapped faults and other inner exceptions replace their wrapper; otherwise the
          // original exception is rethrown.
          if (exc.InnerException is FaultException)
          {
            var inner = (FaultException)exc.InnerException;
            patientIdentityChannelFactory.Abort();
            throw inner;
          }

          patientIdentityChannelFactory.Abort();
          if (exc.InnerException != null)
            throw exc.InnerException;

          throw;
        }
        finally
        {
          // On every path the factory is aborted, and the request and response text is logged
          // under identifyPatient.
          patientIdentityChannelFactory.Abort();
          ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "Lanvedor", MethodBase.GetCurrentMethod().Name
            , ".xml", false);
          ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "Lanvedor", MethodBase.GetCurrentMethod().Name
            , ".xml", false);
        }
      }
    }
  }
}
