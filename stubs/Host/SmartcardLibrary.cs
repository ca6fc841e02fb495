// Stand-in for the smart-card library Elvetia.Security.SmartcardLibrary (a device): the operator's card is a
// folder, named by the host setting SMARTCARD_DIR under the application base directory, holding the
// authentication and signature certificates with their private keys as auth.p12 and sign.p12, which the
// card's PIN opens.
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using DAO.Millewin;

namespace Elvetia.Security.SmartcardLibrary
{
  public class SmartcardManager
  {
    private static SmartcardManager manager;

    public static SmartcardManager GetManager()
    {
      return manager ?? (manager = new SmartcardManager());
    }
  }

  public static class SmartcardCertificateManager
  {
    public static string CodiceFiscaleOperatore { get; private set; }
    public static string CodiceAsl { get; private set; }
    public static string PinCertificatoSmartCard { get; private set; }
    public static X509Certificate2 CertificatoDiAutenticazione { get; private set; }
    public static X509Certificate2 CertificatoDiFirma { get; private set; }

    /// <summary>Reads the card's certificates with the PIN; returns the error text, empty when the card was read.</summary>
    public static string InizializzaSmartcard(string applicazione, string codiceFiscale, string codiceAsl, bool caricaCertificatoDiFirma, string pin)
    {
      CodiceFiscaleOperatore = codiceFiscale;
      CodiceAsl = codiceAsl;
      PinCertificatoSmartCard = pin;
      CertificatoDiAutenticazione = null;
      CertificatoDiFirma = null;

      string cartella = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "SMARTCARD_DIR") ?? "");
      if (!File.Exists(Path.Combine(cartella, "auth.p12")))
        return "Smart card non presente";
      try
      {
        CertificatoDiAutenticazione = new X509Certificate2(Path.Combine(cartella, "auth.p12"), pin, X509KeyStorageFlags.Exportable);
        if (caricaCertificatoDiFirma)
          CertificatoDiFirma = new X509Certificate2(Path.Combine(cartella, "sign.p12"), pin, X509KeyStorageFlags.Exportable);
        return string.Empty;
      }
      catch (Exception ex)
      {
        CertificatoDiAutenticazione = null;
        return "Impossibile leggere la smart card (PIN errato?): " + ex.Message;
      }
    }
  }
}
