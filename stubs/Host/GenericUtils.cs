// Stand-in for the host's helper library global::Utility.GenericUtils: the RSA key of a certificate file and
// the house number taken off a street address.
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;

namespace Utility
{
  public static class GenericUtils
  {
    /// <summary>The public key of the certificate file at certPath.</summary>
    public static RSACryptoServiceProvider GetCryptoProvider(string certPath)
    {
      return (RSACryptoServiceProvider)new X509Certificate2(certPath).PublicKey.Key;
    }

    /// <summary>"Via Roma 12/A" gives "12/A" and leaves "Via Roma" in via; with no trailing number, gives an empty string and leaves via as it is.</summary>
    public static string CivicNumberFromIndirizzo(ref string via)
    {
      Match m = Regex.Match(via, @"^(.*?)[\s,]+(\d\S*)\s*$");
      if (!m.Success)
        return string.Empty;
      via = m.Groups[1].Value;
      return m.Groups[2].Value;
    }
  }
}
