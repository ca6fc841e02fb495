// Stand-in for the host program's plug-in contract Eu.Dedalus.MilleCommons.Contract.iPdsLanvedor, through
// which it calls LanvedorPDS.
using System.Security.Cryptography.X509Certificates;

namespace Eu.Dedalus.MilleCommons.Contract
{
  public interface iPdsLanvedor
  {
    string Login(string codiceFiscaleMedico, string codiceASL, string PinCertificato, string SerialNumberCertificato);
    X509Certificate2 GetAuthenticationCertificate();
    X509Certificate2 GetSignatureCertificate();
    string GetIUD(string codiceRegionaleMedico);
    string inviaMalattia(string codiceFiscale, string certificateData);
    string annullaMalattia(string codiceFiscale, string certificateData);
  }
}
