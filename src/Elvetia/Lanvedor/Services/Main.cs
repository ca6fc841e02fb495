/*
 * Holds static session state shared by the service classes: operator tax code, ASL code, card PIN,
 * and the authentication and signing certificates. InizializzaLanvedorServices fills this state
 * from SmartcardCertificateManager. Creating a Main configures the LanvedorMedir log, builds each
 * service object with a back-reference to itself, and obtains the smartcard manager once per
 * process. The services read the static certificates when they build their channels, so
 * initialization must come before any service call. MMF writes and reads a single length-prefixed
 * string in a named shared memory map.
 */
using DAO;
using DAO.Millewin;
using IllnessCertificate;
using Elvetia.Lanvedor.Services.INPSReference;
using Elvetia.Security.SmartcardLibrary;
using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Security.Cryptography.X509Certificates;

namespace Elvetia.Lanvedor.Services
{
  public class Main
  {
    public static string CodiceFiscaleOperatore { get; set; }
    public static string CodiceASL { get; set; }
    internal static string PinCertificatoSmartCard { get; set; }

    private static log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(Main));
    private static SmartcardManager scm = null;

    #region Properties

    public PatientIdentity patientIdentityService { get; private set; }
    public DocumentRepository documentRepositoryService { get; private set; }
    public PersonnelManagement personnelManagementService { get; private set; }
    public DocumentRegistry documentRegistryService { get; private set; }
    public INPSManagement inpsManagement { get; private set; }
    public NotificationBroker notificationBroker { get; private set; }
    public SubscriptionManager subscriptionManager { get; private set; }

    #endregion

    public Main()
    {
      // Individuo il percorso del file di log
      string baseFile = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"logCfg"), @"LanvedorMedir.log.xml");

      // Configuro il sistema per la produzione dei log
      Elvetia.Log.LoggerManager.AddToLogger("LanvedorMedir", new FileInfo(baseFile));

      // Inizializzo il logger attraverso il metodo statico di log4Net
      Logger = log4net.LogManager.GetLogger("LanvedorMedir", "LanvedorMedir");

      patientIdentityService = new PatientIdentity(this);
      documentRepositoryService = new DocumentRepository(this);
      personnelManagementService = new PersonnelManagement(this);
      documentRegistryService = new DocumentRegistry(this);
      notificationBroker = new NotificationBroker(this);
      subscriptionManager = new SubscriptionManager(this);
      inpsManagement = new INPSManagement(this);

      // scm is static, so only the first Main obtains the manager and later instances reuse it.
      if (scm == null)
        scm = SmartcardManager.GetManager();
    }

    public static X509Certificate2 CertificatoDiAutenticazione { get; set; }
    public static X509Certificate2 CertificatoDiFirma { get; set; }

    /// <summary>
    /// Logger is static. Until a Main has been created it is the default repository's logger, which
    /// the LanvedorMedir configuration does not write.
    /// </summary>
    public static string InizializzaLanvedorServices(string codiceFiscaleOperatore, string codiceASL, bool caricaAncheCertificatoDiFirma, string PinCertificato = null, string SerialNumberCertificato = null)
    {
      try
      {
        // The values stored below are read back from SmartcardCertificateManager, not taken from
        // the arguments. CodiceASL therefore holds the manager's value even though the log line
        // prints the argument. The returned text is the message produced by the initialization.
        string messaggioErrore = SmartcardCertificateManager.InizializzaSmartcard("LANVEDOR", codiceFiscaleOperatore, codiceASL, caricaAncheCertificatoDiFirma, PinCertificato);

        Logger.Debug("Codice ASL:   " + codiceASL);

        // Metto i dati all'interno della configurazione
        CodiceFiscaleOperatore = SmartcardCertificateManager.CodiceFiscaleOperatore;
        CodiceASL = SmartcardCertificateManager.CodiceAsl;
        PinCertificatoSmartCard = SmartcardCertificateManager.PinCertificatoSmartCard;

        CertificatoDiAutenticazione = SmartcardCertificateManager.CertificatoDiAutenticazione;
        CertificatoDiFirma = SmartcardCertificateManager.CertificatoDiFirma;

        return messaggioErrore;
      }
      catch (Exception exc)
      {
        // Failures are logged and rethrown unchanged. When InizializzaSmartcard throws, none of
        // the statics is updated.
        Logger.Error(exc);
        throw;
      }
    }

    public X509Certificate2 GetAuthenticationCertificate()
    {
      return CertificatoDiAutenticazione;
    }

    /// <summary>
    /// Loads the signing certificate on first use by repeating the smartcard initialization with
    /// the stored operator, ASL code and PIN and the signing flag set. Later calls return the
    /// cached static.
    /// </summary>
    public X509Certificate2 GetSignatureCertificate()
    {
      if (CertificatoDiFirma == null)
      {
        SmartcardCertificateManager.InizializzaSmartcard("LANVEDOR", CodiceFiscaleOperatore, CodiceASL, true, PinCertificatoSmartCard);
        CertificatoDiFirma = SmartcardCertificateManager.CertificatoDiFirma;
      }

      return CertificatoDiFirma;
    }

    public string SignDocument(string xmlDocumentToSign, X509Certificate2 certFirma, string tagContainerForSign, string tagToInsertAfter = null)
    {
      try
      {
        // Delegates to BlackBoxSignature; any exception reaches the caller unchanged.
        return BlackBoxSignature.SignDocument(xmlDocumentToSign, certFirma, tagContainerForSign, tagToInsertAfter);
      }
      catch (Exception)
      {
        throw;
      }
    }
  }

  // Classe di lavoro per MMF
  internal class MMF
  {
    /// <summary>
    /// A named 10000-byte shared map. BinaryWriter prefixes the string with its length, so longer
    /// data does not fit; in that case the write throws to the caller.
    /// </summary>
    private MemoryMappedFile mmf;

    public MMF(string fileName)
    {
      mmf = MemoryMappedFile.CreateOrOpen(fileName, 10000);
    }

    /// <summary>
    /// Each call opens a fresh view at the start of the map, so the new length prefix and text
    /// overwrite the previous string.
    /// </summary>
    public void CreaFileMappatoInMemoria(string fileData, string mutex = "MutexMMF")
    {
      try
      {
        using (MemoryMappedViewStream stream = mmf.CreateViewStream())
        {
          BinaryWriter writer = new BinaryWriter(stream);
          writer.Write(fileData);
        }
      }
      catch (Exception)
      {
        throw;
      }
    }

    /// <summary>
    /// Reads the length-prefixed string from the start of the map. An unwritten map holds zeros,
    /// which read as an empty string, and any exception also yields an empty string.
    /// </summary>
    public string LeggiFileMappatoInMemoria(string mutex = "MutexMMF")
    {
      try
      {
        using (MemoryMappedViewStream stream = mmf.CreateViewStream())
        {
          BinaryReader reader = new BinaryReader(stream);
          return reader.ReadString();
        }
      }
      catch (Exception)
      {
        return string.Empty;
      }
    }

  }
}
