/*
 * WCF contracts for the patient-identity gateway, all in namespace
 * urn:medir:gateways:patientmanagement:types:1.0. A caller sends an IdentifyPatientRequest, whose
 * one body member is the tax code, wrapped in an IdentifyPatient element, and gets back an
 * IdentifyPatientResponse wrapping one Patient record. Patient is a data contract, so
 * DataContractSerializer maps its public fields to elements of the same name. The LoadScelta
 * request and response declare no body members here.
 */
namespace Elvetia.Lanvedor.Services.PatientIdentityReference {
    [global::System.Runtime.Serialization.DataContractAttribute(Name="Patient", Namespace="urn:medir:gateways:patientmanagement:types:1.0")]
    public partial class Patient {
        /// <summary>
        /// With no Order given, DataContractSerializer writes and expects these members
        /// alphabetically (CodiceFiscale, Cognome, DataNascita, Indirizzo, LuogoNascita, Nome,
        /// Sesso), not in the order declared here.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()] public string CodiceFiscale;
        [global::System.Runtime.Serialization.DataMemberAttribute()] public string Cognome;
        [global::System.Runtime.Serialization.DataMemberAttribute()] public string Nome;
        /// <summary>
        /// A DateTime can't be null, so a record that lacks this element keeps DateTime.MinValue.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()] public global::System.DateTime DataNascita;
        [global::System.Runtime.Serialization.DataMemberAttribute()] public string LuogoNascita;
        [global::System.Runtime.Serialization.DataMemberAttribute()] public SessoEnum Sesso;
        [global::System.Runtime.Serialization.DataMemberAttribute()] public string Indirizzo;
    }

    [global::System.ServiceModel.MessageContractAttribute(WrapperName="IdentifyPatient", WrapperNamespace="urn:medir:gateways:patientmanagement:types:1.0", IsWrapped=true)]
    public partial class IdentifyPatientRequest {
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:medir:gateways:patientmanagement:types:1.0", Order=0)]
        public string codiceFiscale;

        public IdentifyPatientRequest() {
        }

        public IdentifyPatientRequest(string codiceFiscale) {
            this.codiceFiscale = codiceFiscale;
        }
    }

    [global::System.ServiceModel.MessageContractAttribute(WrapperName="IdentifyPatientResponse", WrapperNamespace="urn:medir:gateways:patientmanagement:types:1.0", IsWrapped=true)]
    public partial class IdentifyPatientResponse {
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:medir:gateways:patientmanagement:types:1.0", Order=0)]
        public Patient IdentifyPatientResult;
    }

    [global::System.ServiceModel.MessageContractAttribute(WrapperName="LoadScelta", WrapperNamespace="urn:medir:gateways:patientmanagement:types:1.0", IsWrapped=true)]
    public partial class LoadSceltaRequest { }

    [global::System.ServiceModel.MessageContractAttribute(WrapperName="LoadSceltaResponse", WrapperNamespace="urn:medir:gateways:patientmanagement:types:1.0", IsWrapped=true)]
    public partial class LoadSceltaResponse { }
}
