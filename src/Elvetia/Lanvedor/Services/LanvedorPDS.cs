/*
 * Adapts the Lanvedor services to the iPdsLanvedor contract: a caller logs in, reads the
 * authentication or signing certificate, generates IUD codes, and sends or cancels illness
 * certificates passed as XML strings. Login must run first, because it creates the Main instance
 * kept in lanvedorServices, which the certificate getters and both certificate operations read.
 * inviaMalattia and annullaMalattia follow the same path: deserialize the incoming XML, call the
 * INPS management object with the SanitelCF.cer path, turn a negative receipt into an exception,
 * and serialize a Receipt back to XML.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using Eu.Dedalus.MilleCommons.Utility;
using log4net;

namespace Elvetia.Lanvedor.Services
{
    using System.Security.Cryptography.X509Certificates;
    public class LanvedorPDS : Eu.Dedalus.MilleCommons.Contract.iPdsLanvedor
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(LanvedorPDS));
        /// <summary>
        /// Set only by Login, so it stays null until then; the members that dereference it without
        /// a check throw NullReferenceException if called earlier.
        /// </summary>
        private Main lanvedorServices;

        /// <summary>
        /// Gestisce la login_
        /// </summary>
        /// <param name="codiceFiscaleMedico"></param>
        /// <param name="codiceASL"></param>
        /// <param name="PinCertificato"></param>
        /// <param name="SerialNumberCertificato"></param>
        /// <returns></returns>
        public string Login(string codiceFiscaleMedico, string codiceASL, string PinCertificato, string SerialNumberCertificato)
        {
            try
            {
                // Every call replaces any earlier Main, while the initialization itself goes
                // through the static InizializzaLanvedorServices, whose string result is returned
                // unchanged.
                this.lanvedorServices = new Main();
                return Main.InizializzaLanvedorServices(codiceFiscaleMedico, codiceASL, false, PinCertificato, SerialNumberCertificato);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Restituisce il certificato di autenticazione utilizzato
        /// </summary>
        /// <returns></returns>
        public System.Security.Cryptography.X509Certificates.X509Certificate2 
        GetAuthenticationCertificate()
        {
            // Returns null rather than throwing when Login has not run yet.
            if (lanvedorServices == null)
                return null;
            return lanvedorServices.GetAuthenticationCertificate();
        }

        /// <summary>
        /// Calcola il certificato da utilizzare per firmare i documenti
        /// </summary>
        /// <returns></returns>
        public System.Security.Cryptography.X509Certificates.X509Certificate2 GetSignatureCertificate()
        {
            // Unlike GetAuthenticationCertificate there is no null check, so this requires Login
            // to have run first.
            return lanvedorServices.GetSignatureCertificate();
        }

        /// <summary>
        /// Genera Codice IUD
        /// </summary>
        /// <param name="codiceRegionaleMedico"></param>
        /// <returns></returns>
        public string GetIUD(string codiceRegionaleMedico)
        {
            string iud = GestioneIUD.GeneraIUD(codiceRegionaleMedico);

            // The generated code is checked before it is returned; a failing check surfaces as a
            // plain Exception rather than an invalid IUD reaching the caller.
            if (!GestioneIUD.checkValidity(iud))
                throw new Exception("IUD Generato in maniera non corretta.");

            return iud;
        }

        /// <summary>
        /// Invio del certificato
        /// </summary>
        /// <param name="codiceFiscale">Codice fiscale</param>
        /// <param name="certificateData">Dati del certificato</param>
        /// <returns></returns>
        public string inviaMalattia(string codiceFiscale, string certificateData)
        {
            try
            {
                IllnessCertificate.IllnessCertificateData illnessCertificateData;
                // certificateData must be XML whose root matches IllnessCertificateData; malformed
                // or mismatched input makes Deserialize throw, and the outer catch wraps that
                // exception.
                XmlSerializer serializer = new XmlSerializer(typeof(IllnessCertificate.IllnessCertificateData));

                using (StringReader reader = new StringReader(certificateData))
                {
                    illnessCertificateData = (IllnessCertificate.IllnessCertificateData)serializer.Deserialize(reader);
                    reader.Close();
                }

                // File SOGEI
                var sogeiCertificatePath = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SOGEI"), "SanitelCF.cer");
                // The SOGEI certificate is resolved under the application base folder, so
                // SOGEI\SanitelCF.cer must sit next to the program whatever the current directory
                // is.
                var inviaMalattiaResponse = lanvedorServices.inpsManagement.InviaCertificato(illnessCertificateData,
                                                                                                codiceFiscale, sogeiCertificatePath);

                // A non-null ricevutaNonOk marks a rejected send; every entry is logged as a
                // warning, but only the first entry decides which exception is thrown.
                if (inviaMalattiaResponse.ricevutaNonOk != null)
                {
                    Logger.Warn("ERRORE IN INVIO CERTIFICATO A SOGEI:");
                    foreach (var e in inviaMalattiaResponse.ricevutaNonOk)
                    {
                        Logger.Warn("CODICE: " + e.tipoErrore + " - DESCRIZIONE: " + e.descrizione);
                    }
                    // Error codes 998 and 999 in the first entry are reported with the fixed
                    // unreachable-service message; any other code surfaces its own description.
                    if ("998".Equals(inviaMalattiaResponse.ricevutaNonOk[0].tipoErrore) ||
                        "999".Equals(inviaMalattiaResponse.ricevutaNonOk[0].tipoErrore))
                    {
                        throw new Exception("Servizio Invio Certificato INPS non raggiungibile.");
                    }

                    throw new Exception(inviaMalattiaResponse.ricevutaNonOk[0].descrizione);
                }

                // On success only the receipt date and certificate id are copied from
                // ricevutaOkInvioMalattia into the Receipt that goes back to the caller as XML.
                var ricevuta = new IllnessCertificate.Receipt();
                ricevuta.DataRicezione = inviaMalattiaResponse.ricevutaOkInvioMalattia.dataRicezione;
                ricevuta.IdCertificato = inviaMalattiaResponse.ricevutaOkInvioMalattia.idCertificato;

                var ricevutaSerializer = new XmlSerializer(ricevuta.GetType());
                using (StringWriter writer = new StringWriter())
                {
                    ricevutaSerializer.Serialize(writer, ricevuta);
                    return writer.ToString();
                }
            }
            catch (Exception ex)
            {
                // Every failure, including the rejections thrown above, is logged and rethrown
                // under a generic message; the specific reason stays in InnerException.
                Logger.Error(ex);
                throw new Exception("Errore imprevisto nell'invio del certificato", ex);
            }
        }

        /// <summary>
        /// Annulla malattia
        /// </summary>
        /// <param name="codiceFiscale">Codice fiscale</param>
        /// <param name="certificateData">Dati del certificato</param>
        /// <returns></returns>
        public string annullaMalattia(string codiceFiscale, string certificateData)
        {
            try
            {
                IllnessCertificate.IllnessCertificateData illnessCertificateData;
                var serializer = new XmlSerializer(typeof(IllnessCertificate.IllnessCertificateData));
                using (var reader = new StringReader(certificateData))
                {
                    illnessCertificateData = (IllnessCertificate.IllnessCertificateData)serializer.Deserialize(reader);
                    reader.Close();
                }

                // File SOGEI
                var sogeiCertificatePath = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SOGEI"), "SanitelCF.cer");

                // Same flow as inviaMalattia, but the call goes to AnnullaCertificato.
                var annullaMalattiaResponse =
                    lanvedorServices.inpsManagement.AnnullaCertificato(illnessCertificateData, codiceFiscale,
                                                                       sogeiCertificatePath);

                // Rejections are handled exactly as in inviaMalattia, with the same warning text
                // and the same 998/999 mapping.
                if (annullaMalattiaResponse.ricevutaNonOk != null)
                {
                    Logger.Warn("ERRORE IN INVIO CERTIFICATO A SOGEI:");
                    foreach (var e in annullaMalattiaResponse.ricevutaNonOk)
                    {
                        Logger.Warn("CODICE: " + e.tipoErrore + " - DESCRIZIONE: " + e.descrizione);
                    }
                    if ("998".Equals(annullaMalattiaResponse.ricevutaNonOk[0].tipoErrore) ||
                        "999".Equals(annullaMalattiaResponse.ricevutaNonOk[0].tipoErrore))
                    {
                        throw new Exception("Servizio Invio Certificato INPS non raggiungibile.");
                    }

                    throw new Exception(annullaMalattiaResponse.ricevutaNonOk[0].descrizione);
                }

                // The cancellation receipt carries IdAnnullamento instead of IdCertificato.
                var ricevuta = new IllnessCertificate.Receipt();
                ricevuta.DataRicezione = annullaMalattiaResponse.ricevutaOkAnnullamentoMalattia.dataRicezione;
                ricevuta.IdAnnullamento = annullaMalattiaResponse.ricevutaOkAnnullamentoMalattia.idAnnullamento;

                var ricevutaSerializer = new XmlSerializer(ricevuta.GetType());
                using (var writer = new StringWriter())
                {
                    ricevutaSerializer.Serialize(writer, ricevuta);
                    return writer.ToString();
                }
            }
            catch (Exception ex)
            {
                // Unlike inviaMalattia, the wrapper keeps the original message, so callers see the
                // specific rejection text directly; this instance is passed to the logger as the
                // message object.
                Logger.Error(this, ex);
                throw new Exception(ex.Message, ex);
            }
        }
    }
}
