/*
 * Builds and adjusts what the practitioner's client sends to the regional service. CreaCDA turns a
 * stored prescription into an HL7 CDA document through two XSLT passes, fills in the doctor's data
 * and, for secondary prescriptions, stamps a newly generated IUD. GetServerName and
 * GetAslForEndpoint feed GetSecurityX509URI, GetUrlEndpoint and SetBinding, which resolve the
 * _endpointurl and _ASLX placeholders in configured addresses. A cert\FSETEST.cer file under the
 * working directory switches both the host and the TLS certificate path to test values, so these
 * methods depend on the same current directory. The remaining methods are standalone helpers for
 * PEM export, signature skeletons, certificate lookup and setting a key's PIN.
 */
using DAO;
using Elvetia.Millewin.Contract;
using Elvetia.PDS.Contract;
using Elvetia.Lanvedor.Services.SubscriptionManagerReference;
using Elvetia.Security;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Eu.Dedalus.MilleCommons.Utility;
using System.ServiceModel.Security.Tokens;
using log4net;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;

namespace Elvetia.Lanvedor.Services
{
    /// <summary>
    /// All members are static. The only shared state is the Logger and the process working
    /// directory that the certificate checks read.
    /// </summary>
    public class Utility : Elvetia.PDS.Contract.iPdsQC
    {
        /// <summary>
        /// Only GetSSLCertificate writes to it, logging the rotation failures that it swallows.
        /// </summary>
        static ILog Logger = LogManager.GetLogger(typeof(Utility));

        public static void InserisciIUD(String path, String codiceOperatore)
        {
            // The id is inserted only when the generated IUD passes the validity check; otherwise
            // the file is left untouched.
            string iud = GestioneIUD.GeneraIUD(codiceOperatore);
            if (GestioneIUD.checkValidity(iud))
            {
                XmlDocument xd = new XmlDocument();
                xd.Load(path);
                // The element is created in the HL7 v3 namespace so it matches the
                // ClinicalDocument namespace instead of being serialized with an empty xmlns.
                XmlElement xe = xd.CreateElement("id", "urn:hl7-org:v3");
                xe.SetAttribute("root", "2.16.840.1.113883.2.9.4.3.6");
                xe.SetAttribute("extension", iud);
                xe.SetAttribute("assigningAuthorityName", "Regione Lanvedor");

                // GetElementsByTagName matches the qualified name, so the elements must be
                // unprefixed. With no ClinicalDocument the insert throws; with no templateId,
                // InsertAfter gets a null reference node and puts the id first.
                XmlNode xnodeCD = xd.GetElementsByTagName("ClinicalDocument")[0];
                xnodeCD.InsertAfter(xe, xd.GetElementsByTagName("templateId")[0]);

                // The file at path is overwritten in place.
                xd.Save(path);


            }
        }

        public static string ExportToPEM(
            System.Security.Cryptography.X509Certificates.X509Certificate cert)
        {
            var builder = new System.Text.StringBuilder();

            builder.AppendLine("-----BEGIN CERTIFICATE-----");
            // Export(Cert) yields only the DER bytes of the public certificate. InsertLineBreaks
            // wraps the Base64 text every 76 characters.
            builder.AppendLine(Convert.ToBase64String(cert.Export(X509ContentType.Cert), Base64FormattingOptions.InsertLineBreaks));
            builder.AppendLine("-----END CERTIFICATE-----");

            return builder.ToString();
        }

        public static string MedirSignatureTags()
        {
            StringBuilder sb = new StringBuilder();
            // Only the signing time is computed. The digests, signature value and certificate are
            // left empty for a signer to fill in. zz writes the local hour offset and the literal
            // 00 follows it, so a clock at UTC+1 ends the value with +0100.
            sb
                .Append("")
                .Append("<Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\" Id=\"xmldsig-sign-node-id\"><SignedInfo><CanonicalizationMethod Algorithm=\"http://www.w3.org/2006/12/xml-c14n11#WithComments\"/><SignatureMethod Algorithm=\"http://www.w3.org/2001/04/xmldsig-more#rsa-sha256\"/><Reference Id=\"rootReference\" URI=\"#xpointer(/)\"><Transforms><Transform Algorithm=\"http://www.w3.org/2000/09/xmldsig#enveloped-signature\"/></Transforms><DigestMethod Algorithm=\"http://www.w3.org/2001/04/xmlenc#sha256\"/><DigestValue/></Reference><Reference Id=\"idSignedPropertiesReference\" URI=\"#idSignedProperties\"><DigestMethod Algorithm=\"http://www.w3.org/2001/04/xmlenc#sha256\"/><DigestValue/></Reference></SignedInfo><SignatureValue/><KeyInfo Id=\"idKeyInfo\"><X509Data><X509Certificate/></X509Data></KeyInfo><Object Id=\"idObject\"><QualifyingProperties xmlns=\"http://uri.etsi.org/01903/v1.3.2#\" Target=\"xmldsig-sign-node-id\"><SignedProperties Id=\"idSignedProperties\"><SignedSignatureProperties><SigningTime>")
                .Append(DateTime.Now.ToString("yyyyMMddHHmmsszz00"))
                .Append("</SigningTime></SignedSignatureProperties></SignedProperties></QualifyingProperties></Object></Signature>");

            return sb.ToString();
        }

        public static string GetSSLCertificate()
        {
            // The test certificate takes precedence over everything else, matching the test host
            // that GetServerName picks.
            if (File.Exists(Environment.CurrentDirectory + "\\cert\\FSETEST.cer"))
            {
                return @"cert/FSETEST.cer";
            }
            else
            {
                // A staged 2015fse_new.cer replaces 2015fse.cer once the configured validity date
                // has passed, and the previous file becomes 2015fse_old.cer.
                if (File.Exists(Environment.CurrentDirectory + "\\cert\\2015fse_new.cer"))
                {
                    try
                    {
                        // With no configured date, the staged file stays where it is and the
                        // current certificate keeps being used.
                        Object ValidityDate = DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "MEDIR_new_ssl_validity");
                        if (ValidityDate != null)
                        {
                            // Convert.ToDateTime parses a string with the current culture, so the
                            // stored date must be in a form that culture reads.
                            DateTime dtValidity = Convert.ToDateTime(ValidityDate);
                            if (DateTime.Now.CompareTo(dtValidity) > 0)
                            {
                                // The order matters. File.Move fails when its target exists, so
                                // the old copy is deleted first. Then the current file is moved
                                // aside before the new one takes its name.
                                File.Delete(Environment.CurrentDirectory + "\\cert\\2015fse_old.cer");
                                File.Move(Environment.CurrentDirectory + "\\cert\\2015fse.cer", Environment.CurrentDirectory + "\\cert\\2015fse_old.cer");
                                File.Move(Environment.CurrentDirectory + "\\cert\\2015fse_new.cer", Environment.CurrentDirectory + "\\cert\\2015fse.cer");
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // A parse or file error is only logged, and the standard path is returned
                        // regardless.
                        Logger.Error(e);
                    }
                }
                return @"cert/2015fse.cer";
            }
        }

        public static string GetSecurityX509URI(string asl)
        {
            // Joins the host, the ASL segment and the token service's x509 path into one address.
            return @"https://" + GetServerName() + @"/SecurityTokenServiceWS/" + GetAslForEndpoint(asl) + @"/SecurityTokenService.svc/x509";
        }

        public static string GetServerName()
        {
            // Uses the same marker file as GetSSLCertificate, so the host and the certificate
            // switch together.
            if (File.Exists(Environment.CurrentDirectory + "\\cert\\FSETEST.cer"))
            {
                return @"test.health-record.example";
            }
            return @"health-record.example";
        }

        public static string GetAslForEndpoint(string asl)
        {
            // Drops the first character of Main.CodiceASL and parses the rest as an integer, which
            // strips leading zeros: 1007 becomes 007, then 7, then asl7. A non-numeric remainder
            // throws FormatException, and an empty or null code also throws.
            return @"asl" + Convert.ToInt32(Main.CodiceASL.Substring(1)).ToString();
        }

        public static string GetUrlEndpoint(string endpoint)
        {
            // Every occurrence of both placeholders is replaced; an address without them comes
            // back unchanged.
            return endpoint.Replace("_endpointurl", Utility.GetServerName()).Replace("_ASLX", Utility.GetAslForEndpoint(Main.CodiceASL));
        }

        public static void SetBinding(ServiceEndpoint endpoint)
        {
            // The DNS identity makes WCF expect the service certificate to name the same host that
            // the rewritten address uses.
            DnsEndpointIdentity identity = new DnsEndpointIdentity(Utility.GetServerName());
            // Address.ToString gives the configured URI with its placeholders still in it; they
            // are resolved and the endpoint address is replaced.
            endpoint.Address = new EndpointAddress(new Uri(Utility.GetUrlEndpoint(endpoint.Address.ToString())), identity);



            // The cast chain assumes a CustomBinding whose first element is a symmetric binding
            // using secure conversation, with an issued token as the first endorsing token of its
            // bootstrap binding. Any other binding shape throws an invalid-cast or out-of-range
            // exception.
            IssuedSecurityTokenParameters issuerprop = (IssuedSecurityTokenParameters)((SecureConversationSecurityTokenParameters)((SymmetricSecurityBindingElement)((CustomBinding)endpoint.Binding).Elements[0]).ProtectionTokenParameters).BootstrapSecurityBindingElement.EndpointSupportingTokenParameters.Endorsing[0];
            DnsEndpointIdentity idp = new DnsEndpointIdentity(Utility.GetServerName());

            // The issuer and its metadata endpoint get the same placeholder replacement, but only
            // the issuer address carries a DNS identity.
            issuerprop.IssuerAddress = new EndpointAddress(new Uri(issuerprop.IssuerAddress.ToString().Replace("_endpointurl", Utility.GetServerName()).Replace("_ASLX", GetAslForEndpoint(Main.CodiceASL))), idp);
            issuerprop.IssuerMetadataAddress = new EndpointAddress(new Uri(issuerprop.IssuerMetadataAddress.ToString().Replace("_endpointurl", Utility.GetServerName()).Replace("_ASLX", Utility.GetAslForEndpoint(Main.CodiceASL))));

        }


        public static string GetXmlDiProgetto(string parameters, IMillewin millewin)
        {
            try
            {
                return CreaCDA(parameters, millewin);
            }
            catch (Exception)
            {
                // A bare throw rethrows with the original stack trace, so callers see CreaCDA's
                // exceptions unchanged.
                throw;
            }
        }


        /// <summary>
        /// Each failure is signalled by an exception whose message is a code string:
        /// prescrizione_annullata or prescrizione_stampata_senza_iup.
        /// </summary>
        public static string CreaCDA(string parameters, IMillewin millewin)
        {
            string sIdAssistito = string.Empty;
            string sIdImpegnativa = string.Empty;
            string cf = string.Empty;
            string nome = string.Empty;
            string cognome = string.Empty;
            string codiceAsl = string.Empty;
            string codiceRegione = string.Empty;
            string codRegionale = string.Empty;
            Dictionary<string, Beans.Commons.QueueParameter> dictParameters = Beans.Commons.QueueParameterExtensionMethods.DecodeParameters(parameters);
            sIdImpegnativa = Beans.Commons.QueueParameterExtensionMethods.GetParameter(dictParameters, "IdImpegnativaMw");
            sIdAssistito = Beans.Commons.QueueParameterExtensionMethods.GetParameter(dictParameters, "IdAssistitoMw");
            // millewin.User must be a Beans.IPdsUser; any other type throws InvalidCastException.
            cf = ((Beans.IPdsUser)millewin.User).CodiceFiscale;
            nome = ((Beans.IPdsUser)millewin.User).Nome;
            // Apostrophes are stripped from both names before they go into the document text.
            nome = nome.Replace("'", "");
            cognome = ((Beans.IPdsUser)millewin.User).Cognome;
            cognome = cognome.Replace("'", "");
            codiceAsl = ((Beans.IPdsUser)millewin.User).CodiceAsl;
            codiceRegione = ((Beans.IPdsUser)millewin.User).CodiceRegione;
            codRegionale = ((Beans.IPdsUser)millewin.User).CodiceRegionale;
            string sTemp = millewin.GeneraXmlImpegnativaString(sIdAssistito, sIdImpegnativa);
            sTemp = MilleUtils.RemoveXmlInvalidChar(sTemp);
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(sTemp);
            // Counts the entries that have a nome_prescrizione in each of the three lists. If all
            // three counts are zero, the prescription is treated as cancelled.
            int nFarmaci = xd.SelectNodes("//Publ_Impegnativa/Elenco_prescrizioni_farmaci/PRESCRIZIONE_FARMACO/nome_prescrizione").Count;
            int nAccertamenti = xd.SelectNodes("//Publ_Impegnativa/Elenco_prescrizioni_accertamenti/PRESCRIZIONE_ACCERTAMENTO/nome_prescrizione").Count;
            int nVarie = xd.SelectNodes("//Publ_Impegnativa/Elenco_prescrizioni_varie/PRESCRIZIONE_VARIA/nome_prescrizione").Count;
            if (nFarmaci == 0 && nAccertamenti == 0 && nVarie == 0)
            {
                throw new Exception("prescrizione_annullata");
            }
            else
            {
                if (nFarmaci >= 1)
                {
                    //Faccio il controllo del campo 'codice_minsan' solo per le prescrizioni farmaci.
                    int occ = MilleUtils.GetOccurrences(xd, @"//Publ_Impegnativa/Elenco_prescrizioni_farmaci/PRESCRIZIONE_FARMACO");
                    // XPath positions start at 1, so the loop runs from 1 to occ inclusive. A
                    // single drug without codice_minsan rejects the whole prescription.
                    for (int i = 1; i <= occ; i++)
                    {
                        if (String.IsNullOrEmpty(MilleUtils.GetValue(xd, "//Publ_Impegnativa/Elenco_prescrizioni_farmaci/PRESCRIZIONE_FARMACO[" + i.ToString() + "]/codice_minsan")))
                        {
                            throw new Exception("prescrizione_annullata");
                        }
                    }
                }
            }
            // The first XSLT runs on the cleaned string, and its output is written to a debug file
            // before the second XSLT builds the CDA.
            string sXslTmp = DAO.Millewin.ManagerProxy.getInstance().XsltManager.getResource("MW_RICHIESTE_to_ACCERTAMENTI.xsl");
            sTemp = MilleUtils.TransformXml(sTemp, sXslTmp, DAO.Millewin.ManagerProxy.getInstance().XmlResolver);
            DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogFile(sTemp, "publ_impegnativa_send_dpcm_to_apply_xsl.xml", true);
            // Parsing into an XDocument and writing it back with ToString reformats the text and
            // drops any XML declaration before the second transform.
            XDocument xmlDoc = XDocument.Parse(sTemp);
            sXslTmp = DAO.Millewin.ManagerProxy.getInstance().XsltManager.getResource("MW_PUBL_IMPEGNATIVA_to_CDA2_lanvedor.xsl");
            string sDH = MilleUtils.TransformXml(xmlDoc.ToString(), sXslTmp, DAO.Millewin.ManagerProxy.getInstance().XmlResolver);
            // The CDA template contains #NAME# markers that are filled by plain text replacement
            // over the whole document.
            sDH = sDH.Replace("#CODICE_FISCALE_MEDICO#", cf);
            sDH = sDH.Replace("#CODICE_REGIONALE_MEDICO#", codRegionale);
            sDH = sDH.Replace("#COGNOME_MEDICO#", cognome);
            sDH = sDH.Replace("#NOME_MEDICO#", nome);
            sDH = sDH.Replace("#CODICE_REGIONE#", codiceRegione);
            sDH = sDH.Replace("#CODICE_ASL#", codiceAsl);
            //solo per secondarie
            string tipo = millewin.GetExtendedImpegnativa(sIdAssistito, sIdImpegnativa, @"TIPO");
            // A TIPO of 0.0 is rejected even though both transforms have already run.
            if (tipo.Equals("0.0"))
            {
                throw new Exception("prescrizione_stampata_senza_iup");
            }
            else
            {
                // Only a TIPO starting with 2 gets a new IUD; any other value returns the CDA as
                // the transforms produced it.
                if (tipo.StartsWith("2"))
                {
                    String disableInvioSecondario = (String)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "LANVEDOR_disabilita_invio_secondario");
                    // A configured value of yes, in any letter case, rejects these prescriptions
                    // as cancelled.
                    if (!String.IsNullOrEmpty(disableInvioSecondario) && disableInvioSecondario.ToLower().Equals("yes"))
                    {
                        throw new Exception("prescrizione_annullata");
                    }

                    String sIUD = GestioneIUD.GeneraIUD(millewin.GetOpzione(Beans.TipoOpzione.GLOBALE, @"LANVEDOR_CUR"));
                    XmlDocument xml_hl7 = new XmlDocument();
                    xml_hl7.LoadXml(sDH);
                    String nspace = "urn:hl7-org:v3";
                    // The CDA uses the HL7 v3 default namespace, so XPath needs a prefix mapped to
                    // it. The id and setId elements and their root and extension attributes must
                    // exist, or a NullReferenceException follows.
                    XmlNamespaceManager nsmgr = new XmlNamespaceManager(xml_hl7.NameTable);
                    nsmgr.AddNamespace("hl7", nspace);
                    xml_hl7.SelectSingleNode("hl7:ClinicalDocument/hl7:id", nsmgr).Attributes["root"].Value = "2.16.840.1.113883.2.9.4.3.8";
                    xml_hl7.SelectSingleNode("hl7:ClinicalDocument/hl7:setId", nsmgr).Attributes["extension"].Value = sIUD;
                    // The same IUD written into setId is stored on the prescription under
                    // BAR1BAR2.
                    millewin.SetExtendedImpegnativa(sIdAssistito, sIdImpegnativa, "BAR1BAR2", sIUD);
                    // InnerXml serializes the edited document as the returned string.
                    sDH = xml_hl7.InnerXml;
                }
            }

            return sDH;
        }

        /// <summary>
        /// Searches the current user's personal store and returns the first certificate with the
        /// given serial number, or null when none matches.
        /// </summary>
        public static System.Security.Cryptography.X509Certificates.X509Certificate2 GetCertificateWithSerialNumber(string SerialNumber)
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            // Passing false for validOnly keeps expired and untrusted certificates in the results.
            // FindBySerialNumber compares against the hexadecimal serial string.
            X509Certificate2Collection results = store.Certificates.Find(X509FindType.FindBySerialNumber, SerialNumber, false);
            X509Certificate2 certificate = null;
            if (results.Count > 0)
            {
                X509Certificate2Enumerator certEnumerator = results.GetEnumerator();
                certEnumerator.MoveNext();
                certificate = certEnumerator.Current;
            }
            store.Close();
            return certificate;
        }

    }

    /// <summary>
    /// Holds an extension that attaches a PIN to a certificate's CryptoAPI private key through
    /// native calls, each one wrapped in NativeInterop.NativeCrypto.ThrowLastWin32ErrorIfFalse.
    /// </summary>
    static class x509Certificate2Extension2
    {
        /// <summary>
        /// Set a PIN for the private key of the certified X509.
        /// </summary>
        public static void SetPinForPrivateKey(this X509Certificate2 certificate, string pin)
        {
            try
            {

                // The null check runs inside a try whose catch only rethrows, so the
                // ArgumentNullException reaches the caller as is.
                if (certificate == null)
                    throw new ArgumentNullException("certificate");



                // The cast needs an RSA key held by a CryptoAPI provider; other key types fail
                // here.
                RSACryptoServiceProvider key = (RSACryptoServiceProvider)certificate.PrivateKey;
                IntPtr providerHandle = IntPtr.Zero;
                // The PIN is encoded as ASCII, so any non-ASCII character becomes a question mark,
                // and ends with the NUL that the provider reads it up to.
                byte[] pinBuffer = System.Text.Encoding.ASCII.GetBytes(pin + "\0");


                // Acquires a handle on the same container and provider that hold the key. The
                // silent flag suppresses any provider UI.
                NativeInterop.NativeCrypto.ThrowLastWin32ErrorIfFalse(() => NativeInterop.NativeCrypto.CryptAcquireContext(ref providerHandle, key.CspKeyContainerInfo.KeyContainerName, key.CspKeyContainerInfo.ProviderName, key.CspKeyContainerInfo.ProviderType, NativeInterop.NativeCrypto.CryptAcquireContextFlags.Silent));

                // Sets the PIN as the key-exchange PIN on that handle.
                NativeInterop.NativeCrypto.ThrowLastWin32ErrorIfFalse(() => NativeInterop.NativeCrypto.CryptSetProvParam(providerHandle, NativeInterop.NativeCrypto.CRYPT_PARAM_TYPES.KeyExchangePin, pinBuffer, 0));

                // Attaching the handle to the certificate context makes later private-key
                // operations on this certificate go through the provider that now holds the PIN.
                NativeInterop.NativeCrypto.ThrowLastWin32ErrorIfFalse(() => NativeInterop.NativeCrypto.CertSetCertificateContextProperty(certificate.Handle, NativeInterop.NativeCrypto.CertPropertyId.CryptoProviderHandle, 0, providerHandle));

            }
            catch (Exception)
            {
                throw;
            }


        }
    }
}
