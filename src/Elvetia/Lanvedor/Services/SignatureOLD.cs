using System;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using log4net;
using System.Runtime.InteropServices;

namespace Elvetia.Lanvedor.Services
{
    /// <summary>
    /// Signs files or strings through the native smart-card library in SignDll. The native calls
    /// resolve the key by the certificate's simple name.
    /// </summary>
    public class SignatureOLD
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(System.Security.Cryptography.Xml.Signature));

        /// <summary>
        /// firma uno stream di caratteri con chiave privata nella micocard
        /// </summary>
        /// <param name="szStreamDaFirmare">Stream di caratteri da firmare</param>
        /// <param name="szNomeChiavePrivata">identificazione certificato (generalmente è il nome del certifica to e il corpo della carta)</param>
        /// <param name="szErrorBuffer"></param>
        /// <param name="cErrorBuffer"></param>
        /// <returns></returns>
        [DllImport(@"SignDll\dedacns.dll")]
        private static extern System.IntPtr FirmaStream(string szStreamDaFirmare, string szNomeChiavePrivata, 
            byte[] szErrorBuffer, int cErrorBuffer);

        /// <summary>
        /// firma file con chiave privata nella micocard
        /// </summary>
        /// <param name="szFileDaFirmare">File da firmare</param>
        /// <param name="szNomeChiavePrivata">identificazione certificato (generalmente è il nome del certifica to e il corpo della carta)</param>
        /// <param name="szErrorBuffer"></param>
        /// <param name="cErrorBuffer"></param>
        /// <returns></returns>
        [DllImport(@"SignDll\dedacns.dll")]
        private static extern System.IntPtr FirmaFile(string szFileDaFirmare, string szNomeChiavePrivata, 
            byte[] szErrorBuffer, int cErrorBuffer);

        /// <summary>
        /// inizializzazione ambiente di firma
        /// </summary>
        /// <param name="szErrorBuffer"></param>
        /// <param name="cErrorBuffer"></param>
        /// <returns></returns>
        [DllImport(@"SignDll\dedacns.dll")]
        private static extern int InizializzaAmbienteFirma(byte[] szErrorBuffer, int cErrorBuffer);

        /// <summary>
        /// Firma file
        /// </summary>
        /// <param name="xmlPath">path xml da firmare</param>
        /// <param name="certificate">certificato da utilizzare per la firma</param>
        /// <returns>documento firmato</returns>
        public static string SignFile(string xmlPath, X509Certificate2 certificate)
        {
            System.IntPtr firmato;

            // The certificate's simple name (CN) is what the native library uses to find the
            // private key on the card.
            string certificateName = certificate.GetNameInfo(X509NameType.SimpleName, false);

            // 4096-byte buffer for the native error text. Its full length is passed as the
            // capacity.
            Byte[] szErrorBuffer = new Byte[4096];

            // The native calls run with the current directory set to SignDll. Every exit below
            // resets it to the application base, not to its previous value.
            Environment.CurrentDirectory = Path.Combine(Environment.CurrentDirectory, "SignDll");

            // A negative return means initialisation failed, and the error text is left in
            // szErrorBuffer.
            if (InizializzaAmbienteFirma(szErrorBuffer, szErrorBuffer.Length) < 0)
            {
                Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
                throw new Exception(Encoding.UTF8.GetString(szErrorBuffer));
            }
            firmato = FirmaFile(xmlPath, certificateName, szErrorBuffer, szErrorBuffer.Length);
            // A null pointer means signing failed. The whole buffer is decoded, so the message may
            // carry trailing NUL characters.
            if (firmato == IntPtr.Zero)
            {
                Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
                throw new Exception(Encoding.UTF8.GetString(szErrorBuffer));
            }
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;

            // The native result is read as an ANSI, NUL-terminated string.
            return Marshal.PtrToStringAnsi(firmato);
        }

        /// <summary>
        /// Firma stringa
        /// </summary>
        /// <param name="xmlDoc">documento xml in formato string</param>
        /// <param name="certificate">certificato da utilizzare per la firma</param>
        /// <returns>documento firmato</returns>
        public static string SignString(string xmlDoc, X509Certificate2 certificate)
        {
            Logger.Debug("SignStrin - Chiamata funzione SignString");

            System.IntPtr firmato;

            string certificateName = certificate.GetNameInfo(X509NameType.SimpleName, false);

            Logger.Debug("SignString - certificateName: " + certificateName);
            
            Byte[] szErrorBuffer = new Byte[4096];
            
            // Same directory switch as SignFile.
            Environment.CurrentDirectory = Path.Combine(Environment.CurrentDirectory, "SignDll");
            
            Logger.Debug("SignString - CurrentDirectory: " + Environment.CurrentDirectory);


            int InizializzaAmbienteFirmaRet = InizializzaAmbienteFirma(szErrorBuffer, szErrorBuffer.Length);

            // This is logged before the return value is checked, so it also appears when
            // initialisation failed.
            Logger.Debug("SignString - InizializzaAmbienteFirma effettuato senza errori");


            if (InizializzaAmbienteFirmaRet < 0)
            {
                Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
                throw new Exception(Encoding.UTF8.GetString(szErrorBuffer));
            }


            Logger.Debug("SignString - RICHIAMO METODO DI FIRMA....");

            // The XML text is passed as a string and marshalled to the native signer. The key is
            // found by the certificate name.
            firmato = FirmaStream(xmlDoc, certificateName, szErrorBuffer, szErrorBuffer.Length);

            if (firmato == IntPtr.Zero)
            {
                Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
                string errorMessage = Encoding.UTF8.GetString(szErrorBuffer);
                Logger.Error("SignString - Errore in SignString: " + errorMessage);
                throw new Exception(errorMessage);
            }
            Logger.Debug("SignString - Documento firmato correttamente.");
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;

            return Marshal.PtrToStringAnsi(firmato);
        }

        /// <summary>
        /// Restituisce la data e l'ora correnti in UTC in formato canonico.
        /// </summary>
        /// <returns></returns>
        private static string DateTimeToCanonicalRepresentation()
        {
            // Example: 14:05:09 local time at UTC+1 gives "…T13:05:09Z". Seconds are truncated,
            // with no fraction.
            DateTime now = DateTime.Now.ToUniversalTime();
            return now.Year.ToString("0000")
                   + "-" + now.Month.ToString("00")
                   + "-" + now.Day.ToString("00")
                   + "T" + now.Hour.ToString("00")
                   + ":" + now.Minute.ToString("00")
                   + ":" + now.Second.ToString("00")
                   + "Z";
        }
    }
}
