// Stand-in for the host's helper library Eu.Dedalus.MilleCommons.Utility.MilleUtils: XML cleaning, XPath
// lookups, XSL transforms and RSA encryption to Base64.
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Xsl;

namespace Eu.Dedalus.MilleCommons.Utility
{
  public static class MilleUtils
  {
    /// <summary>Drops the characters XML 1.0 does not allow.</summary>
    public static string RemoveXmlInvalidChar(string text)
    {
      return Regex.Replace(text, "[^\u0009\u000A\u000D\u0020-\uFFFD]", "");
    }

    public static int GetOccurrences(XmlDocument document, string xpath)
    {
      return document.SelectNodes(xpath).Count;
    }

    /// <summary>The inner text of the first node matching xpath, or null when none matches.</summary>
    public static string GetValue(XmlDocument document, string xpath)
    {
      return document.SelectSingleNode(xpath)?.InnerText;
    }

    public static string TransformXml(string xml, string xslText, XmlResolver resolver)
    {
      var xslt = new XslCompiledTransform();
      xslt.Load(XmlReader.Create(new StringReader(xslText)), XsltSettings.Default, resolver);
      var output = new StringWriter();
      using (XmlWriter writer = XmlWriter.Create(output, xslt.OutputSettings))
        xslt.Transform(XmlReader.Create(new StringReader(xml)), null, writer, resolver);
      return output.ToString();
    }

    /// <summary>The UTF-8 text encrypted with the RSA key (PKCS#1 v1.5), in Base64.</summary>
    public static string EncryptBase64(RSACryptoServiceProvider csp, string text)
    {
      return System.Convert.ToBase64String(csp.Encrypt(Encoding.UTF8.GetBytes(text), false));
    }
  }
}
