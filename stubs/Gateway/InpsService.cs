// Stands in for the gateway's INPS sick-leave broker (SARBrokerINPSPortType): it decrypts the worker's tax code
// with SOGEI's private key (gateway-data/sogei.p12), checks the certificate, issues its id and cancels it.
// The issued certificates are kept in memory for the process's life.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.Text;
using Elvetia.Lanvedor.Services.INPSReference;

namespace Gateway
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    class InpsService : SARBrokerINPSPortType
    {
        readonly RSA sogei = new X509Certificate2(Program.Dati("sogei.p12"), "gateway").GetRSAPrivateKey();
        readonly Dictionary<string, string> certificati = new Dictionary<string, string>(); // idCertificato -> worker's tax code
        int ultimoId;

        string CodiceFiscale(lavoratore lavoratore)
        {
            try { return Encoding.UTF8.GetString(sogei.Decrypt(Convert.FromBase64String(lavoratore.codiceFiscale), RSAEncryptionPadding.Pkcs1)); }
            catch (Exception) { return null; }
        }

        static errore Errore(string tipo, string descrizione) { return new errore { tipoErrore = tipo, descrizione = descrizione }; }

        public InviaMalattiaResponse InviaMalattia(InviaMalattiaRequest request)
        {
            if (request.lavoratore == null || request.malattia == null || request.medico == null || request.residenza == null)
                return new InviaMalattiaResponse { ricevutaNonOk = new[] { Errore("E01", "Blocco obbligatorio mancante (lavoratore, malattia, medico, residenza)") } };
            var errori = new List<errore>();
            string cf = CodiceFiscale(request.lavoratore);
            if (cf == null || cf.Length != 16)
                errori.Add(Errore("E02", "Codice fiscale del lavoratore non valido"));
            if (request.medico.codiceFiscale == null || request.medico.codiceFiscale.Length != 16)
                errori.Add(Errore("E03", "Codice fiscale del medico non valido"));
            if (string.CompareOrdinal(request.malattia.dataInizio, request.malattia.dataFine) > 0)
                errori.Add(Errore("E04", "Data di inizio successiva alla data di fine"));
            if (errori.Count > 0)
                return new InviaMalattiaResponse { ricevutaNonOk = errori.ToArray() };
            // Ids come from a counter of this process, shared with cancellation ids and padded to
            // nine digits (1 gives 000000001), and it starts again when the process restarts.
            string id = (++ultimoId).ToString("D9");
            certificati[id] = cf;
            return new InviaMalattiaResponse { ricevutaOkInvioMalattia = new ricevutaOkInvioMalattia { dataRicezione = DateTime.Now, idCertificato = id } };
        }

        public AnnullaMalattiaResponse AnnullaMalattia(AnnullaMalattiaRequest request)
        {
            string cf;
            if (request.idCertificato == null || !certificati.TryGetValue(request.idCertificato, out cf) || request.lavoratore == null
                || !string.Equals(cf, CodiceFiscale(request.lavoratore), StringComparison.OrdinalIgnoreCase))
                return new AnnullaMalattiaResponse { ricevutaNonOk = new[] { Errore("E05", "Certificato " + request.idCertificato + " non trovato per il lavoratore") } };
            certificati.Remove(request.idCertificato);
            return new AnnullaMalattiaResponse { ricevutaOkAnnullamentoMalattia = new ricevutaOkAnnullamentoMalattia { dataRicezione = DateTime.Now, idAnnullamento = (++ultimoId).ToString("D9") } };
        }
    }
}
