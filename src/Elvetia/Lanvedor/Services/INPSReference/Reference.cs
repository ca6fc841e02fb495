#pragma warning disable 1591

namespace Elvetia.Lanvedor.Services.INPSReference {
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="InviaMalattiaRequest", WrapperNamespace="urn:medir:gateway:sarBroker:inps:types:1.0", IsWrapped=true)]
    public partial class InviaMalattiaRequest {
        /// <summary>
        /// Order sets where each part sits inside the InviaMalattiaRequest wrapper. Element names
        /// come from the member names, so this element is lavoratore.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:medir:gateway:sarBroker:inps:types:1.0", Order=0)]
        public lavoratore lavoratore;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:medir:gateway:sarBroker:inps:types:1.0", Order=1)]
        public malattia malattia;
        /// <summary>
        /// The element is named medico even though its type is redattore.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:medir:gateway:sarBroker:inps:types:1.0", Order=2)]
        public redattore medico;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:medir:gateway:sarBroker:inps:types:1.0", Order=3)]
        public reperibilita reperibilita;
        /// <summary>
        /// Reuses indirizzo, the same type reperibilita nests, under the element name residenza.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:medir:gateway:sarBroker:inps:types:1.0", Order=4)]
        public indirizzo residenza;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="InviaMalattiaResponse", WrapperNamespace="urn:medir:gateway:sarBroker:inps:types:1.0", IsWrapped=true)]
    public partial class InviaMalattiaResponse {
        /// <summary>
        /// The receipt and the error list are both members of one reply. Nothing here makes them
        /// exclusive, so a reader has to check each of them.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:medir:gateway:sarBroker:inps:types:1.0", Order=0)]
        public ricevutaOkInvioMalattia ricevutaOkInvioMalattia;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:medir:gateway:sarBroker:inps:types:1.0", Order=1)]
        public errore[] ricevutaNonOk;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="AnnullaMalattiaRequest", WrapperNamespace="urn:medir:gateway:sarBroker:inps:types:1.0", IsWrapped=true)]
    public partial class AnnullaMalattiaRequest {
        /// <summary>
        /// The id to cancel comes first. It is a plain string with the same element name as the id
        /// in ricevutaOkInvioMalattia.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:medir:gateway:sarBroker:inps:types:1.0", Order=0)]
        public string idCertificato;
        /// <summary>
        /// Reuses the lavoratore and redattore types from the invio request.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:medir:gateway:sarBroker:inps:types:1.0", Order=1)]
        public lavoratore lavoratore;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:medir:gateway:sarBroker:inps:types:1.0", Order=2)]
        public redattore medico;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="AnnullaMalattiaResponse", WrapperNamespace="urn:medir:gateway:sarBroker:inps:types:1.0", IsWrapped=true)]
    public partial class AnnullaMalattiaResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:medir:gateway:sarBroker:inps:types:1.0", Order=0)]
        public ricevutaOkAnnullamentoMalattia ricevutaOkAnnullamentoMalattia;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:medir:gateway:sarBroker:inps:types:1.0", Order=1)]
        public errore[] ricevutaNonOk;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:medir:gateway:sarBroker:inps:types:1.0")]
    public partial class lavoratore {
        /// <summary>
        /// A lavoratore carries nothing but its codiceFiscale.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string codiceFiscale;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:medir:gateway:sarBroker:inps:types:1.0")]
    public partial class redattore {
        /// <summary>
        /// Order fixes codiceFiscale, codiceRegione and codiceAsl in that sequence within the
        /// element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string codiceFiscale;
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string codiceRegione;
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string codiceAsl;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:medir:gateway:sarBroker:inps:types:1.0")]
    public partial class malattia {
        /// <summary>
        /// Every malattia field except diagnosi is a string, so values go out exactly as set, with
        /// no type or format check by the serializer. A null field is left out of the XML.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ruoloMedico;
        /// <summary>
        /// The three dates are text as well, so whatever date format the caller writes is what gets
        /// sent.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string dataRilascio;
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string dataInizio;
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string dataFine;
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string visita;
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string tipoCertificato;
        /// <summary>
        /// The only nested element; Order places it between tipoCertificato and giornataLavorata.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public diagnosi diagnosi;
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string giornataLavorata;
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string trauma;
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string agevolazioni;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:medir:gateway:sarBroker:inps:types:1.0")]
    public partial class diagnosi {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string codiceDiagnosi;
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string noteDiagnosi;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:medir:gateway:sarBroker:inps:types:1.0")]
    public partial class reperibilita {
        /// <summary>
        /// reperibilita pairs a cognome with a full indirizzo.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string cognome;
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public indirizzo indirizzo;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:medir:gateway:sarBroker:inps:types:1.0")]
    public partial class indirizzo {
        /// <summary>
        /// Six string parts in Order, from via to codiceCatastale. Both residenza and reperibilita
        /// use this layout.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string via;
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string civico;
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string cap;
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string comune;
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string provincia;
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string codiceCatastale;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:medir:gateway:sarBroker:inps:types:1.0")]
    public partial class ricevutaOkInvioMalattia {
        /// <summary>
        /// Unlike the request dates, this is parsed as an xs:dateTime. If the element is missing,
        /// the field keeps DateTime.MinValue.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public System.DateTime dataRicezione;
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string idCertificato;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:medir:gateway:sarBroker:inps:types:1.0")]
    public partial class ricevutaOkAnnullamentoMalattia {
        /// <summary>
        /// Parsed the same way as dataRicezione in the invio receipt.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public System.DateTime dataRicezione;
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string idAnnullamento;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:medir:gateway:sarBroker:inps:types:1.0")]
    public partial class errore {
        /// <summary>
        /// Order puts tipoErrore before descrizione; both are free text.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string tipoErrore;
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string descrizione;
    }
}
