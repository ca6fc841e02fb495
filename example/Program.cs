// The example host: does the host program's part and no more. It creates the library's classes as the
// host does (a LanvedorPDS, which creates Main at login; the services through Main's properties; the
// static Utility members), reads one command a line from standard input and prints what the call gives
// back, or the exception's message (and inner message). The verbs are listed in the README.
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace Elvetia.Lanvedor.Services.Example
{
    /// <summary>
    /// A line-driven console host for the library. Main reads standard input line by line, takes
    /// the first word as the verb and hands it, with all the words, to Run. Run's switch maps each
    /// verb to one library call and turns the reply into something printable. Each reply is
    /// printed, or one ERRORE line if the call throws, and the loop goes on with the next line.
    /// State carries across lines: one LanvedorPDS for the whole run, one Main created on first
    /// need, and the static CodiceASL that the endpoint verb sets.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Created once and shared by every verb that calls it, so anything it keeps between calls
        /// is still there for later lines.
        /// </summary>
        static readonly LanvedorPDS pds = new LanvedorPDS();
        static Services.Main main; // the host's Main, created after login

        /// <summary>
        /// The first verb that reaches a service creates Main and stores it in main; every later
        /// verb gets that same object back.
        /// </summary>
        static Services.Main Servizi { get { return main ?? (main = new Services.Main()); } }

        static void Main()
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Runs of spaces collapse, so "  cerca   X " gives ["cerca", "X"]. No argument can
                // hold a space, except where a verb joins the words back together.
                string[] a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (a.Length == 0) continue;
                try
                {
                    // Only the verb is lowercased; the arguments keep their case. A non-string
                    // reply is printed through its ToString.
                    Console.WriteLine(Run(a[0].ToLowerInvariant(), a) ?? "(null)");
                }
                catch (Exception e)
                {
                    // Catches every exception, including the IndexOutOfRangeException a line with
                    // too few arguments raises. Only one level of inner message is shown.
                    Console.WriteLine("ERRORE: " + e.Message + (e.InnerException != null ? " -> " + e.InnerException.Message : ""));
                }
            }
        }

        static object Run(string verb, string[] a)
        {
            switch (verb)
            {
                case "iud": return pds.GetIUD(a[1]);
                case "inserisciiud": Utility.InserisciIUD(a[1], a[2]); return File.ReadAllText(a[1]);
                case "pem": return Utility.ExportToPEM(new X509Certificate2(a[1]));
                case "signtags": return Utility.MedirSignatureTags();
                case "endpoint":
                    // Set before the lookups and left set afterwards, so the following calls and
                    // later commands see this code. This verb needs both a[1] and a[2].
                    Services.Main.CodiceASL = a[1];
                    return Utility.GetServerName() + "\n" + Utility.GetAslForEndpoint(a[1]) + "\n" + Utility.GetSecurityX509URI(a[1]) + "\n" + Utility.GetUrlEndpoint(a[2]);
                case "login": return pds.Login(a[1], a[2], a[3], a.Length > 4 ? a[4] : null);
                case "authcert": return pds.GetAuthenticationCertificate()?.Subject;
                case "signcert": return pds.GetSignatureCertificate()?.Subject;
                case "sign": return Servizi.SignDocument(File.ReadAllText(a[1]), pds.GetSignatureCertificate(), a[2], a.Length > 3 ? a[3] : null);
                case "certserial": return Utility.GetCertificateWithSerialNumber(a[1])?.Subject;
                case "signfile": return SignatureOLD.SignFile(a[1], pds.GetSignatureCertificate());
                // Rejoins every word after the verb with single spaces, so "signstring a   b"
                // signs "a b".
                case "signstring": return SignatureOLD.SignString(string.Join(" ", a, 1, a.Length - 1), pds.GetSignatureCertificate());
                case "cda": return Utility.GetXmlDiProgetto(a[1], new Elvetia.Millewin.Contract.MillewinStandIn(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "prescrizioni")));
                case "sslcert": return Utility.GetSSLCertificate();
                case "paziente":
                    var p = Servizi.patientIdentityService.identifyPatient(a[1]);
                    return p == null ? null : string.Join(" | ", p.CodiceFiscale, p.Cognome, p.Nome, p.DataNascita.ToString("yyyy-MM-dd"), p.LuogoNascita, p.Sesso, p.Indirizzo);
                case "codregionale": return Servizi.personnelManagementService.GetCodiceRegionale(a[1]);
                case "presaincarico": return Servizi.personnelManagementService.SaveOwnResponsabilityOperator(File.ReadAllBytes(a[1]));
                case "notifiche":
                    var messaggi = Servizi.notificationBroker.GetNotification(new NotificationBrokerReference.NotificationRequest { SubscriberID = a[1] });
                    return messaggi == null ? null : string.Join("\n", Array.ConvertAll(messaggi, m => m.MessageID + " " + m.Status + " " + m.Body));
                case "deleghe":
                    var deleghe = Servizi.subscriptionManager.GetSubscriptions(a[1]);
                    return deleghe == null ? null : string.Join("\n", Array.ConvertAll(deleghe, d => d.URN));
                case "gatedebug":
                    string settings = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "host.settings");
                    // Replaces each line starting with IsGateDebugging= by the new value. A bool
                    // concatenates as True or False, so only "on" gives True. A file with no such
                    // line is written back unchanged.
                    File.WriteAllText(settings, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(settings), "(?m)^IsGateDebugging=.*$", "IsGateDebugging=" + (a[1] == "on")));
                    return "IsGateDebugging=" + (a[1] == "on") + " (log/Lanvedor/)";
                case "malattia": return pds.inviaMalattia(a[1], File.ReadAllText(a[2]));
                case "annullamalattia": return pds.annullaMalattia(a[1], File.ReadAllText(a[2]));
                case "carica": return Servizi.documentRepositoryService.provideDocument(File.ReadAllBytes(a[1]));
                case "registraprescrizione": return Scenari.RegistraPrescrizione(string.Join(" ", a, 1, a.Length - 1), null, Servizi);
                case "scarica":
                    // A fourth argument "paziente" picks the patient-certificate call. a[1] also
                    // names the .bin file that Testo writes when the content holds a NUL.
                    return Documenti.Testo(a.Length > 3 && a[3] == "paziente" ? Servizi.documentRepositoryService.retrieveDocumentWithPatientCertificate(a[1], a[2])
                        : Servizi.documentRepositoryService.retrieveDocument(a[1], a[2]), a[1]);
                case "cerca":
                    // The third argument makes the same choice here. Both calls get the patient-id
                    // query that Documenti.Query builds from a[1].
                    var documenti = a.Length > 2 && a[2] == "paziente" ? Servizi.documentRegistryService.GetMetaDataClinicalDocumentsWithPatientCertificate(Documenti.Query(a[1]))
                        : Servizi.documentRegistryService.GetMetaDataClinicalDocuments(Documenti.Query(a[1]));
                    return string.Join("\n", documenti);
                case "localizza": return Servizi.documentRegistryService.LocateDocument(a[1]);
                case "metadati": return Documenti.Testo(Servizi.documentRegistryService.GetMetaDataClinicalDocument(a[1]));
                // Registro reads its own sub-verb from a[1], so it gets the whole array. It is
                // given the authentication certificate, not the signature one.
                case "registro": return Documenti.Registro(a, pds.GetAuthenticationCertificate());
                default: return "verbo sconosciuto: " + verb;
            }
        }
    }
}
