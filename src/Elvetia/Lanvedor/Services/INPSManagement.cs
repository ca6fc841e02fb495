/*
 * Builds sick-leave certificate submissions and cancellations and sends them to a web service over
 * WCF, with the endpoint read from Lanvedor.config. InviaCertificato and AnnullaCertificato each
 * apply process-wide TLS settings. Each then builds a channel factory that presents Main's static
 * authentication certificate and registers the certificate from Utility.GetSSLCertificate for two
 * URIs, then makes a single call. InviaCertificato gets its request from ImpostaRequestInvio,
 * which fills it through the other private builders. These builders copy fields from
 * IllnessCertificateData, map enum values to one-letter codes and write derived house numbers back
 * into the caller's data. Both public methods log the request and response text held in
 * MessageInspector's static fields, whatever the outcome.
 */
using IllnessCertificate;
using Elvetia.Lanvedor.Services.INPSReference;
using System;

namespace Elvetia.Lanvedor.Services
{
  public class INPSManagement
  {
    private Main main { get; set; }

    internal INPSManagement(Main lanvedorMain)
    {
      main = lanvedorMain;
    }

    /// <summary>
    /// Sends one sick-leave certificate and returns the broker's reply. The worker's tax code is
    /// encrypted with the key from sogeiCertificatePath; codFisMed is not read here.
    /// </summary>
    public InviaMalattiaResponse InviaCertificato(IllnessCertificateData data, string codFisMed, string sogeiCertificatePath)
    {
      // Convalido il certificato del server
      System.Net.ServicePointManager.ServerCertificateValidationCallback =
              (new System.Net.Security.RemoteCertificateValidationCallback(
              (sender, certificate, chain, policyErrors) =>
              {
                // The callback is stored in the static ServicePointManager, so it applies to every
                // HTTPS connection in the process from now on, not just this call. It accepts a
                // server certificate only when the platform reports no policy error for it.
                return policyErrors == System.Net.Security.SslPolicyErrors.None;
              }));

      // This is also process-wide: later connections made through ServicePointManager may
      // negotiate TLS 1.0, 1.1 or 1.2.
      System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;

      // The endpoint configuration is read from Lanvedor.config in the application folder.
      System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(new System.Configuration.ExeConfigurationFileMap() { ExeConfigFilename = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lanvedor.config") }, System.Configuration.ConfigurationUserLevel.None);
      // The factory takes the client endpoint named CertificatoPort from the mapped file instead
      // of the application's own config. The finally block below runs first, and then the using
      // block disposes the factory.
      using (System.ServiceModel.Configuration.ConfigurationChannelFactory<SARBrokerINPSPortType> inpsChannelFactory = new System.ServiceModel.Configuration.ConfigurationChannelFactory<SARBrokerINPSPortType>("CertificatoPort", config, null))
      {
        // Main.CertificatoDiAutenticazione is static and is filled by
        // Main.InizializzaLanvedorServices, so that call has to happen before this one for a
        // client certificate to be presented.
        inpsChannelFactory.Credentials.ClientCertificate.Certificate = Main.CertificatoDiAutenticazione;
        // The same certificate from Utility.GetSSLCertificate is registered as the expected
        // service certificate for two URIs: the one derived from Main.CodiceASL here, and the one
        // derived from the configured endpoint address on the next line.
        inpsChannelFactory.Credentials.ServiceCertificate.ScopedCertificates.Add(new Uri(Utility.GetSecurityX509URI(Main.CodiceASL)), new System.Security.Cryptography.X509Certificates.X509Certificate2(Utility.GetSSLCertificate()));
        inpsChannelFactory.Credentials.ServiceCertificate.ScopedCertificates.Add(new Uri(Utility.GetUrlEndpoint(inpsChannelFactory.Endpoint.Address.ToString())), new System.Security.Cryptography.X509Certificates.X509Certificate2(Utility.GetSSLCertificate()));

        if (DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.IsGateDebugging())
        {
          inpsChannelFactory.Endpoint.Behaviors.Add(new MyEndpointBehavior());
        }

        // Utility.SetBinding runs after the credentials are in place and before the channel is
        // created. The timeouts further down are assigned after it.
        Utility.SetBinding(inpsChannelFactory.Endpoint);

        try
        {
          SARBrokerINPSPortType channel = inpsChannelFactory.CreateChannel();

          // Creo la request per inviare i dati del certificato
          InviaMalattiaRequest request = ImpostaRequestInvio(data, sogeiCertificatePath);

          // Both timeouts are two minutes. They are set on the binding after the channel was
          // created, just before the call.
          inpsChannelFactory.Endpoint.Binding.SendTimeout = new TimeSpan(0, 2, 0);
          inpsChannelFactory.Endpoint.Binding.ReceiveTimeout = new TimeSpan(0, 2, 0);

          return channel.InviaMalattia(request);
        }
        catch (Exception exc)
        {
          // The exception text replaces MessageInspector.xmlResponse, so the finally block logs
          // the error instead of a reply. An inner exception's message is preferred over the outer
          // one.
          if (exc.InnerException != null)
            MessageInspector.xmlResponse = exc.InnerException.Message;
          else
            MessageInspector.xmlResponse = exc.Message;

          // Whenever the exception wraps another, the wrapped one is what reaches the caller: a
          // FaultException is thrown here and any other inner exception just below. Only an
          // exception with no inner one is rethrown as it is.
          if (exc.InnerException is System.ServiceModel.FaultException)
          {
            var inner = (System.ServiceModel.FaultException)exc.InnerException;
            inpsChannelFactory.Abort();
            throw inner;
          }

          inpsChannelFactory.Abort();
          if (exc.InnerException != null)
            throw exc.InnerException;

          throw;
        }
        finally
        {
          // This runs on success and failure alike. The factory is aborted rather than closed, and
          // the request and response text is logged under this method's name with the .xml
          // extension.
          inpsChannelFactory.Abort();
          DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "Lanvedor", System.Reflection.MethodBase.GetCurrentMethod().Name
            , ".xml", false);
          DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "Lanvedor", System.Reflection.MethodBase.GetCurrentMethod().Name
            , ".xml", false);
        }
      }
    }

    /// <summary>
    /// Cancels the certificate identified by data.Receipt.IdCertificato. It sends no illness
    /// details, only that id, the encrypted worker tax code and the doctor block, so data.Receipt,
    /// data.Lavoratore and data.Medico have to be non-null. Channel setup, error translation and
    /// logging follow InviaCertificato step for step.
    /// </summary>
    public AnnullaMalattiaResponse AnnullaCertificato(IllnessCertificateData data, string codFisMed, string sogeiCertificatePath)
    {
      // Convalido il certificato del server
      System.Net.ServicePointManager.ServerCertificateValidationCallback =
              (new System.Net.Security.RemoteCertificateValidationCallback(
              (sender, certificate, chain, policyErrors) =>
              {
                // This is the same process-wide check as in InviaCertificato, and it replaces
                // whatever callback was set before.
                return policyErrors == System.Net.Security.SslPolicyErrors.None;
              }));

      System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;

      System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(new System.Configuration.ExeConfigurationFileMap() { ExeConfigFilename = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lanvedor.config") }, System.Configuration.ConfigurationUserLevel.None);
      using (System.ServiceModel.Configuration.ConfigurationChannelFactory<SARBrokerINPSPortType> inpsChannelFactory = new System.ServiceModel.Configuration.ConfigurationChannelFactory<SARBrokerINPSPortType>("CertificatoPort", config, null))
      {
        inpsChannelFactory.Credentials.ClientCertificate.Certificate = Main.CertificatoDiAutenticazione;
        inpsChannelFactory.Credentials.ServiceCertificate.ScopedCertificates.Add(new Uri(Utility.GetSecurityX509URI(Main.CodiceASL)), new System.Security.Cryptography.X509Certificates.X509Certificate2(Utility.GetSSLCertificate()));
        inpsChannelFactory.Credentials.ServiceCertificate.ScopedCertificates.Add(new Uri(Utility.GetUrlEndpoint(inpsChannelFactory.Endpoint.Address.ToString())), new System.Security.Cryptography.X509Certificates.X509Certificate2(Utility.GetSSLCertificate()));

        if (DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.IsGateDebugging())
        {
          inpsChannelFactory.Endpoint.Behaviors.Add(new MyEndpointBehavior());
        }

        Utility.SetBinding(inpsChannelFactory.Endpoint);

        try
        {
          SARBrokerINPSPortType channel = inpsChannelFactory.CreateChannel();

          // The request is built inline here rather than through ImpostaRequestInvio. Only
          // idCertificato, lavoratore and medico are filled.
          AnnullaMalattiaRequest request = new AnnullaMalattiaRequest();

          // Creo la request per inviare i dati del certificato
          request.idCertificato = data.Receipt.IdCertificato;

          #region Dichiarazione del lavoratore

          request.lavoratore = new lavoratore();
          // The RSA provider from sogeiCertificatePath encrypts the worker's tax code. The doctor's tax
          // code is sent in clear.
          System.Security.Cryptography.RSACryptoServiceProvider csp = global::Utility.GenericUtils.GetCryptoProvider(sogeiCertificatePath);

          // This is the same EncryptBase64 call that ImpostaRequestInvio uses, so submission and
          // cancellation carry the worker's code in the same form.
          request.lavoratore.codiceFiscale = Eu.Dedalus.MilleCommons.Utility.MilleUtils.EncryptBase64(csp, data.Lavoratore.CodiceFiscale);

          #endregion

          #region Dichiarazione del medico

          // ImpostaMedico also applies the configured ASL override, so the doctor block matches
          // the one InviaCertificato sends.
          request.medico = ImpostaMedico(data.Medico, csp);

          #endregion

          inpsChannelFactory.Endpoint.Binding.SendTimeout = new TimeSpan(0, 2, 0);
          inpsChannelFactory.Endpoint.Binding.ReceiveTimeout = new TimeSpan(0, 2, 0);

          return channel.AnnullaMalattia(request);
        }
        catch (Exception exc)
        {
          // As in InviaCertificato, the error text becomes the logged response. Wrapped exceptions
          // then replace their wrapper when thrown.
          if (exc.InnerException != null)
            MessageInspector.xmlResponse = exc.InnerException.Message;
          else
            MessageInspector.xmlResponse = exc.Message;

          if (exc.InnerException is System.ServiceModel.FaultException)
          {
            var inner = (System.ServiceModel.FaultException)exc.InnerException;
            inpsChannelFactory.Abort();
            throw inner;
          }

          inpsChannelFactory.Abort();
          if (exc.InnerException != null)
            throw exc.InnerException;

          throw;
        }
        finally
        {
          // The log entries are written under AnnullaCertificato on every path, after the factory
          // is aborted.
          inpsChannelFactory.Abort();
          DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "Lanvedor", System.Reflection.MethodBase.GetCurrentMethod().Name
            , ".xml", false);
          DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "Lanvedor", System.Reflection.MethodBase.GetCurrentMethod().Name
            , ".xml", false);
        }
      }
    }

    #region Metodi privati di servizio

    /// <summary>
    /// Assembles the full submission: the encrypted worker tax code, the illness block, the doctor
    /// block, the residence, and the availability address only when its street is filled. One RSA
    /// provider is loaded from the certificate path and reused. data.Reperibilita, its Indirizzo
    /// and data.Residenza must be non-null, since each is dereferenced even when empty.
    /// </summary>
    private InviaMalattiaRequest ImpostaRequestInvio(IllnessCertificateData data, string sogeiCertificatePath)
    {
      InviaMalattiaRequest request = new InviaMalattiaRequest();
      System.Security.Cryptography.RSACryptoServiceProvider csp = global::Utility.GenericUtils.GetCryptoProvider(sogeiCertificatePath);

      #region Dichiarazione del lavoratore

      request.lavoratore = new lavoratore();
      request.lavoratore.codiceFiscale = Eu.Dedalus.MilleCommons.Utility.MilleUtils.EncryptBase64(csp, data.Lavoratore.CodiceFiscale);

      #endregion

      #region Dichiarazione delle informazioni della malattia

      request.malattia = ImpostaDatiMalattia(data);

      #endregion

      #region Dichiarazione del medico

      request.medico = ImpostaMedico(data.Medico, csp);

      #endregion

      #region Reperibilità

      // A blank or null street means no availability address. The reperibilita element stays null
      // and ImpostaReperibilita is not called, so its house-number derivation is skipped as well.
      if (!String.IsNullOrEmpty(data.Reperibilita.Indirizzo.Via))
      {
        request.reperibilita = ImpostaReperibilita(data);
      }

      #endregion

      #region Residenza

      // Residence is sent on every submission, so ImpostaResidenza always runs and may rewrite
      // data.Residenza.
      request.residenza = ImpostaResidenza(data);

      #endregion

      return request;
    }

    /// <summary>
    /// Maps IllnessCertificateData onto the malattia element. Each switch leaves its field null for
    /// values it does not list, so an unlisted role, visit type or certificate type is sent unset
    /// rather than rejected. Optional strings are copied only when non-empty, so an empty string is
    /// sent as absent.
    /// </summary>
    private malattia ImpostaDatiMalattia(IllnessCertificateData data)
    {
      malattia malattia = new malattia();

      #region Ruolo

      // Ruolo.Curante becomes "S" and Ruolo.Pediatra becomes "P". Any other role leaves
      // ruoloMedico null.
      switch (data.Ruolo)
      {
        case Ruolo.Curante:

          malattia.ruoloMedico = "S";
          break;

        case Ruolo.Pediatra:

          malattia.ruoloMedico = "P";
          break;

        default:
          break;
      }

      #endregion

      #region Date

      // All three dates are sent as a four-digit year, two-digit month and two-digit day joined by
      // hyphens, and any time part is dropped. A custom format string like this one formats with
      // the current culture's calendar.
      malattia.dataRilascio = data.DataRilascio.ToString("yyyy-MM-dd");
      malattia.dataInizio = data.DataInizio.ToString("yyyy-MM-dd");
      malattia.dataFine = data.DataFine.ToString("yyyy-MM-dd");

      #endregion

      #region Visita

      // Only Ambulatoriale and Domiciliare produce a code. Any other visit type leaves visita
      // null.
      switch (data.TipoVisita)
      {
        case IllnessCertificate.TipoVisita.Ambulatoriale:
          malattia.visita = "A";
          break;

        case IllnessCertificate.TipoVisita.Domiciliare:
          malattia.visita = "D";
          break;

        default:
          break;
      }

      #endregion

      #region Tipo Certificato

      // Inizio, Continuazione and Ricaduta map to "I", "C" and "R". Any other value leaves
      // tipoCertificato null.
      switch (data.TipoCertificato)
      {
        case IllnessCertificate.TipoCertificato.Inizio:
          malattia.tipoCertificato = "I";
          break;

        case IllnessCertificate.TipoCertificato.Continuazione:
          malattia.tipoCertificato = "C";
          break;

        case IllnessCertificate.TipoCertificato.Ricaduta:
          malattia.tipoCertificato = "R";
          break;

        default:
          break;
      }

      #endregion

      #region Diagnosi

      // diagnosi is always created. codiceDiagnosi stays null when the code is empty, while
      // noteDiagnosi is copied as it is, null included.
      malattia.diagnosi = new diagnosi();

      if (!String.IsNullOrEmpty(data.CodiceDiagnosi))
      {
        malattia.diagnosi.codiceDiagnosi = data.CodiceDiagnosi;
      }

      malattia.diagnosi.noteDiagnosi = data.NoteDiagnosi;


      #endregion

      #region Giornata lavorata

      if (!String.IsNullOrEmpty(data.GiornataLavorata))
      {
        malattia.giornataLavorata = data.GiornataLavorata;
      }

      #endregion

      #region Trauma

      if (!String.IsNullOrEmpty(data.Trauma))
      {
        malattia.trauma = data.Trauma;
      }

      #endregion

      #region Agevolazioni

      // Agevolazioni.No and any unlisted value both leave agevolazioni null. Only PrimaVisita,
      // VisitaSubitoDopoIncidenteDaFlussi and TC produce a code.
      switch (data.Agevolazioni)
      {
        case Agevolazioni.PrimaVisita:
          malattia.agevolazioni = "C";
          break;

        case Agevolazioni.VisitaSubitoDopoIncidenteDaFlussi:
          malattia.agevolazioni = "I";
          break;

        case Agevolazioni.TC:
          malattia.agevolazioni = "T";
          break;

        case Agevolazioni.No:
          break;

        default:
          break;
      }

      #endregion

      return malattia;
    }

    /// <summary>
    /// Builds the availability address from data.Reperibilita. The resolved house number and
    /// possibly changed street are written back into data.Reperibilita.Indirizzo, so the caller's
    /// object keeps those changes after the request is built.
    /// </summary>
    private reperibilita ImpostaReperibilita(IllnessCertificateData data)
    {
      reperibilita reperibilita = new reperibilita();

      #region Cognome

      // cognome stays null when the surname is empty.
      if (!String.IsNullOrEmpty(data.Reperibilita.Cognome))
      {
        reperibilita.cognome = data.Reperibilita.Cognome;
      }

      #endregion

      #region Indirizzo

      reperibilita.indirizzo = new indirizzo();

      //Se il codice catastale è valorizzato, provvediamo ad inviare solo quello
      if (!String.IsNullOrEmpty(data.Reperibilita.Indirizzo.CodiceCatastale))
      {
        reperibilita.indirizzo.codiceCatastale = data.Reperibilita.Indirizzo.CodiceCatastale;
      }
      else
      {
        // Without a cadastral code, municipality and province are sent instead, even when they are
        // empty.
        reperibilita.indirizzo.comune = data.Reperibilita.Indirizzo.Comune;
        reperibilita.indirizzo.provincia = data.Reperibilita.Indirizzo.Provincia;
      }

      // The postal code is copied in both branches.
      reperibilita.indirizzo.cap = data.Reperibilita.Indirizzo.Cap;

      //Se non viene valorizzato il campo N° civico, provvediamo a ricavarlo sulla base dell'indirizzo
      if (string.IsNullOrEmpty(data.Reperibilita.Indirizzo.NCivico))
      {
        // Via is copied to a local and passed by ref, and the possibly changed value is written
        // back, so street and house number stay consistent with each other.
        var via = data.Reperibilita.Indirizzo.Via;
        data.Reperibilita.Indirizzo.NCivico = global::Utility.GenericUtils.CivicNumberFromIndirizzo(ref via);
        data.Reperibilita.Indirizzo.Via = via;
      }

      // For example, "14 " becomes "14", and an empty result from the derivation becomes "SNC".
      // The value is stored back into data before it is copied to the request.
      data.Reperibilita.Indirizzo.NCivico = string.IsNullOrEmpty(data.Reperibilita.Indirizzo.NCivico) ? "SNC" : data.Reperibilita.Indirizzo.NCivico.TrimEnd();
      reperibilita.indirizzo.civico = data.Reperibilita.Indirizzo.NCivico;
      reperibilita.indirizzo.via = data.Reperibilita.Indirizzo.Via;

      #endregion

      return reperibilita;
    }

    /// <summary>
    /// Applies the same rules as ImpostaReperibilita to the residence, without a surname. A
    /// cadastral code wins over municipality and province, and the postal code is always copied. A
    /// missing house number is derived from the street or set to "SNC", and data.Residenza is
    /// changed in place.
    /// </summary>
    private indirizzo ImpostaResidenza(IllnessCertificateData data)
    {
      indirizzo residenza = new indirizzo();

      //Se il codice catastale è valorizzato, provvediamo ad inviare solo quello
      if (!String.IsNullOrEmpty(data.Residenza.CodiceCatastale))
      {
        residenza.codiceCatastale = data.Residenza.CodiceCatastale;
      }
      else
      {
        residenza.comune = data.Residenza.Comune;
        residenza.provincia = data.Residenza.Provincia;
      }

      residenza.cap = data.Residenza.Cap;

      //Nel caso in cui non venga specificato il civico, lo ricaviamo partendo dalla via. 
      //La via è obbligatoria, mentre il civico è facoltativo.
      if (string.IsNullOrEmpty(data.Residenza.NCivico))
      {
        var via = data.Residenza.Via;
        data.Residenza.NCivico = global::Utility.GenericUtils.CivicNumberFromIndirizzo(ref via);
        data.Residenza.Via = via;
      }

      //Se non viene specificato, impostiamo SNC
      data.Residenza.NCivico = string.IsNullOrEmpty(data.Residenza.NCivico) ? "SNC" : data.Residenza.NCivico.TrimEnd();

      residenza.civico = data.Residenza.NCivico;
      residenza.via = data.Residenza.Via;

      return residenza;
    }

    private redattore ImpostaMedico(IllnessCertificate.Medico dataMedico, System.Security.Cryptography.RSACryptoServiceProvider provider)
    {
      redattore medico = new redattore();

      // Non criptato (non è possibile farlo ma la stringa deve essere per forza di 16 cifre)
      medico.codiceFiscale = dataMedico.CodiceFiscale;

      // A non-empty configured value overrides dataMedico.CodiceAsl; when it is null or empty, the
      // doctor's own ASL code is sent. The cast expects the resource to be a string or null.
      var codiceAsl = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "SOGEI_Asl_Medico");
      medico.codiceAsl = string.IsNullOrEmpty(codiceAsl) ? dataMedico.CodiceAsl : codiceAsl;
      medico.codiceRegione = dataMedico.CodiceRegione;

      return medico;
    }

    #endregion
  }
}
