// Stand-in for the certificate picker Elvetia.Security.CertificateManager (a device: the patient's ID card).
// No window: the card is cie.p12 in the card folder named by the host setting SMARTCARD_DIR under the
// application base directory, opened with the PIN in the host setting CIE_PIN.
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using DAO.Millewin;

namespace Elvetia.Security
{
  public enum enTipoCertificato { CIE }

  public static class CertificateManager
  {
    public static X509Certificate2 GetCertificateWithGui(enTipoCertificato tipo)
    {
      PropertiesManager settings = ManagerProxy.getInstance().PropertiesManager;
      string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, (string)settings.getResourceForNation("mw_gate", "SMARTCARD_DIR"), tipo.ToString().ToLowerInvariant() + ".p12");
      return new X509Certificate2(file, (string)settings.getResourceForNation("mw_gate", "CIE_PIN"), X509KeyStorageFlags.Exportable);
    }
  }
}
