#pragma warning disable 1591

namespace Elvetia.Lanvedor.Services.PersonnelManagementReference {
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetMedicoSostituto", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class GetMedicoSostitutoRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:medir:gateways:personnelmanagement:types:1.0", Order=0)]
        public string oid;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:medir:gateways:personnelmanagement:types:1.0", Order=1)]
        public System.DateTime data;

        /// <remarks/>
        public GetMedicoSostitutoRequest() {
        }

        /// <remarks/>
        public GetMedicoSostitutoRequest(string oid, System.DateTime data) {
            this.oid = oid;
            this.data = data;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="RimuoviMedicoDaFormaAssociativa", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class RimuoviMedicoDaFormaAssociativaRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:medir:gateways:personnelmanagement:types:1.0", Order=0)]
        public string personnel;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:medir:gateways:personnelmanagement:types:1.0", Order=1)]
        public string idFormaAssociativa;

        /// <remarks/>
        public RimuoviMedicoDaFormaAssociativaRequest() {
        }

        /// <remarks/>
        public RimuoviMedicoDaFormaAssociativaRequest(string personnel, string idFormaAssociativa) {
            this.personnel = personnel;
            this.idFormaAssociativa = idFormaAssociativa;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetPersonnelStatus", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class SetPersonnelStatusRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:medir:gateways:personnelmanagement:types:1.0", Order=0)]
        public string oid;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:medir:gateways:personnelmanagement:types:1.0", Order=1)]
        public System.DateTime datainizio;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:medir:gateways:personnelmanagement:types:1.0", Order=2)]
        public System.Nullable<System.DateTime> datafine;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:medir:gateways:personnelmanagement:types:1.0", Order=3)]
        public string nuovoStatoAttivita;

        /// <remarks/>
        public SetPersonnelStatusRequest() {
        }

        /// <remarks/>
        public SetPersonnelStatusRequest(string oid, System.DateTime datainizio, System.Nullable<System.DateTime> datafine, string nuovoStatoAttivita) {
            this.oid = oid;
            this.datainizio = datainizio;
            this.datafine = datafine;
            this.nuovoStatoAttivita = nuovoStatoAttivita;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SostituisciMedico", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class SostituisciMedicoRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:medir:gateways:personnelmanagement:types:1.0", Order=0)]
        public string oidMedicoSostituito;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:medir:gateways:personnelmanagement:types:1.0", Order=1)]
        public string oidMedicoSostituto;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:medir:gateways:personnelmanagement:types:1.0", Order=2)]
        public System.DateTime dataInizio;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:medir:gateways:personnelmanagement:types:1.0", Order=3)]
        public System.Nullable<System.DateTime> dataFine;

        /// <remarks/>
        public SostituisciMedicoRequest() {
        }

        /// <remarks/>
        public SostituisciMedicoRequest(string oidMedicoSostituito, string oidMedicoSostituto, System.DateTime dataInizio, System.Nullable<System.DateTime> dataFine) {
            this.oidMedicoSostituito = oidMedicoSostituito;
            this.oidMedicoSostituto = oidMedicoSostituto;
            this.dataInizio = dataInizio;
            this.dataFine = dataFine;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="EsisteAssunzioneResponsibilitaTraOperatorePaziente", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class EsisteAssunzioneResponsibilitaTraOperatorePazienteRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:medir:gateways:personnelmanagement:types:1.0", Order=0)]
        public string oidOperatore;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:medir:gateways:personnelmanagement:types:1.0", Order=1)]
        public string oidPaziente;

        /// <remarks/>
        public EsisteAssunzioneResponsibilitaTraOperatorePazienteRequest() {
        }

        /// <remarks/>
        public EsisteAssunzioneResponsibilitaTraOperatorePazienteRequest(string oidOperatore, string oidPaziente) {
            this.oidOperatore = oidOperatore;
            this.oidPaziente = oidPaziente;
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Personnel", Namespace="urn:medir:gateways:personnelmanagement:types:1.0")]
    public partial class Personnel {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OID;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="IdentifyPersonnel", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class IdentifyPersonnelRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:medir:gateways:personnelmanagement:types:1.0", Order=0)]
        public string codiceFiscale;

        public IdentifyPersonnelRequest() {
        }

        public IdentifyPersonnelRequest(string codiceFiscale) {
            this.codiceFiscale = codiceFiscale;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="IdentifyPersonnelResponse", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class IdentifyPersonnelResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:medir:gateways:personnelmanagement:types:1.0", Order=0)]
        public Personnel IdentifyPersonnelResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="AddPersonnelRecord", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class AddPersonnelRecordRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="AddPersonnelRecordResponse", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class AddPersonnelRecordResponse { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="AddOrganizationRecord", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class AddOrganizationRecordRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="AddOrganizationRecordResponse", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class AddOrganizationRecordResponse { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SearchPersonnel", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class SearchPersonnelRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SearchPersonnelResponse", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class SearchPersonnelResponse { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SearchSistemaSoftware", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class SearchSistemaSoftwareRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SearchSistemaSoftwareResponse", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class SearchSistemaSoftwareResponse { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SearchOrganization", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class SearchOrganizationRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SearchOrganizationResponse", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class SearchOrganizationResponse { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="FindOrganization", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class FindOrganizationRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="FindOrganizationResponse", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class FindOrganizationResponse { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdatePersonnelRecord", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class UpdatePersonnelRecordRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdatePersonnelRecordResponse", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class UpdatePersonnelRecordResponse { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateOrganizationRecord", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class UpdateOrganizationRecordRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateOrganizationRecordResponse", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class UpdateOrganizationRecordResponse { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveOwnResponsibilityOperator", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class SaveOwnResponsibilityOperatorRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:medir:gateways:personnelmanagement:types:1.0", Order=0)]
        public byte[] document;

        public SaveOwnResponsibilityOperatorRequest() {
        }

        public SaveOwnResponsibilityOperatorRequest(byte[] document) {
            this.document = document;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveOwnResponsibilityOperatorResponse", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class SaveOwnResponsibilityOperatorResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:medir:gateways:personnelmanagement:types:1.0", Order=0)]
        public bool OwnResponsibilityOperatorResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="AssociaMedicoAFormaAssociativa", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class AssociaMedicoAFormaAssociativaRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="AssociaMedicoAFormaAssociativaResponse", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class AssociaMedicoAFormaAssociativaResponse { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="CreaFormaAssociativa", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class CreaFormaAssociativaRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="CreaFormaAssociativaResponse", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class CreaFormaAssociativaResponse { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="CercaFormaAssociativa", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class CercaFormaAssociativaRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="CercaFormaAssociativaResponse", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class CercaFormaAssociativaResponse { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetElencoMediciAssociatiByFormaAssociativa", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class GetElencoMediciAssociatiByFormaAssociativaRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetElencoMediciAssociatiByFormaAssociativaResponse", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class GetElencoMediciAssociatiByFormaAssociativaResponse { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetElencoMediciAssociatiByMedico", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class GetElencoMediciAssociatiByMedicoRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetElencoMediciAssociatiByMedicoResponse", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class GetElencoMediciAssociatiByMedicoResponse { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPersonnelStatus", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class GetPersonnelStatusRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPersonnelStatusResponse", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class GetPersonnelStatusResponse { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetMedicoSostitutoResponse", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class GetMedicoSostitutoResponse { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetElencoSostituzioni", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class GetElencoSostituzioniRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetElencoSostituzioniResponse", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class GetElencoSostituzioniResponse { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="RimuoviMedicoDaFormaAssociativaResponse", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class RimuoviMedicoDaFormaAssociativaResponse { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SetPersonnelStatusResponse", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class SetPersonnelStatusResponse { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SostituisciMedicoResponse", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class SostituisciMedicoResponse { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAssunzioniResponsabilitaOperatore", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class GetAssunzioniResponsabilitaOperatoreRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAssunzioniResponsabilitaOperatoreResponse", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class GetAssunzioniResponsabilitaOperatoreResponse { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="EsisteAssunzioneResponsibilitaTraOperatorePazienteResponse", WrapperNamespace="urn:medir:gateways:personnelmanagement:types:1.0", IsWrapped=true)]
    public partial class EsisteAssunzioneResponsibilitaTraOperatorePazienteResponse { }
}

#pragma warning restore 1591
