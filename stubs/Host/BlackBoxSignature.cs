// Stand-in for the card library's XML signer BlackBoxSignature (Elvetia.Security.SmartcardLibrary): an
// enveloped XML signature made with the certificate's private key.
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace Elvetia.Security.SmartcardLibrary
{
  public static class BlackBoxSignature
  {
    /// <summary>Signs the whole document and puts the Signature inside the first tagContainerForSign element,
    /// after the first tagToInsertAfter element in it when given, else at its end.</summary>
    public static string SignDocument(string xml, X509Certificate2 cert, string tagContainerForSign, string tagToInsertAfter)
    {
      var document = new XmlDocument { PreserveWhitespace = true };
      document.LoadXml(xml);

      var signedXml = new SignedXml(document) { SigningKey = cert.PrivateKey };
      var reference = new Reference("");
      reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
      signedXml.AddReference(reference);
      signedXml.KeyInfo = new KeyInfo();
      signedXml.KeyInfo.AddClause(new KeyInfoX509Data(cert));
      signedXml.ComputeSignature();

      XmlNode signature = document.ImportNode(signedXml.GetXml(), true);
      var container = (XmlElement)document.GetElementsByTagName(tagContainerForSign)[0];
      XmlNode after = string.IsNullOrEmpty(tagToInsertAfter) ? null : container.GetElementsByTagName(tagToInsertAfter)[0];
      if (after != null)
        after.ParentNode.InsertAfter(signature, after);
      else
        container.AppendChild(signature);
      return document.OuterXml;
    }
  }
}
