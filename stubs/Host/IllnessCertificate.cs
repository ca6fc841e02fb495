// Stands in for the host program's IllnessCertificate data model: the sick-leave certificate data the host
// sends as XML (IllnessCertificateData) and the receipt it gets back (Receipt). Members used by the plug-in only.
using System;

namespace IllnessCertificate
{
    public enum Ruolo { Curante, Pediatra }
    public enum TipoVisita { Ambulatoriale, Domiciliare }
    public enum TipoCertificato { Inizio, Continuazione, Ricaduta }
    public enum Agevolazioni { No, PrimaVisita, VisitaSubitoDopoIncidenteDaFlussi, TC }

    public class IllnessCertificateData
    {
        public Lavoratore Lavoratore { get; set; }
        public Medico Medico { get; set; }
        public Ruolo Ruolo { get; set; }
        public DateTime DataRilascio { get; set; }
        public DateTime DataInizio { get; set; }
        public DateTime DataFine { get; set; }
        public TipoVisita TipoVisita { get; set; }
        public TipoCertificato TipoCertificato { get; set; }
        public string CodiceDiagnosi { get; set; }
        public string NoteDiagnosi { get; set; }
        public string GiornataLavorata { get; set; }
        public string Trauma { get; set; }
        public Agevolazioni Agevolazioni { get; set; }
        public Reperibilita Reperibilita { get; set; }
        public Indirizzo Residenza { get; set; }
        public Receipt Receipt { get; set; }
    }

    public class Lavoratore
    {
        public string CodiceFiscale { get; set; }
    }

    public class Medico
    {
        public string CodiceFiscale { get; set; }
        public string CodiceAsl { get; set; }
        public string CodiceRegione { get; set; }
    }

    public class Reperibilita
    {
        public string Cognome { get; set; }
        public Indirizzo Indirizzo { get; set; }
    }

    public class Indirizzo
    {
        public string Via { get; set; }
        public string NCivico { get; set; }
        public string Cap { get; set; }
        public string Comune { get; set; }
        public string Provincia { get; set; }
        public string CodiceCatastale { get; set; }
    }

    public class Receipt
    {
        public DateTime DataRicezione { get; set; }
        public string IdCertificato { get; set; }
        public string IdAnnullamento { get; set; }
    }
}
