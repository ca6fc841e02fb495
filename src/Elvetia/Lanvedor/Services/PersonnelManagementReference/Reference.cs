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
}

#pragma warning restore 1591
