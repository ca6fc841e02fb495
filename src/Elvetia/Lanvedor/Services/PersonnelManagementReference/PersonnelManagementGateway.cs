#pragma warning disable 1591

namespace Elvetia.Lanvedor.Services.PersonnelManagementReference {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:medir:gateways:personnelmanagement:service:1.0", ConfigurationName="PersonnelManagementReference.PersonnelManagementGateway")]
    public interface PersonnelManagementGateway {
        
        // CODEGEN: Esecuzione di un contratto di messaggio in cui i campi di intestazione del messaggio non sono tutti con wrapping.
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateways:personnelmanagement/PersonnelManagementGateway/IdentifyPerso" +
            "nnel", ReplyAction="*")]
        IdentifyPersonnelResponse IdentifyPersonnel(IdentifyPersonnelRequest request);
        
        // CODEGEN: Esecuzione di un contratto di messaggio in cui i campi di intestazione del messaggio non sono tutti con wrapping.
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateways:personnelmanagement/PersonnelManagementGateway/AddPersonne" +
            "lRecord", ReplyAction="*")]
        AddPersonnelRecordResponse AddPersonnelRecord(AddPersonnelRecordRequest request);
        
        // CODEGEN: Esecuzione di un contratto di messaggio in cui i campi di intestazione del messaggio non sono tutti con wrapping.
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateways:personnelmanagement/PersonnelManagementGateway/AddOrganizat" +
            "ionRecord", ReplyAction="*")]
        AddOrganizationRecordResponse AddOrganizationRecord(AddOrganizationRecordRequest request);
        
        // CODEGEN: Esecuzione di un contratto di messaggio in cui i campi di intestazione del messaggio non sono tutti con wrapping.
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateways:personnelmanagement/PersonnelManagementGateway/SearchPer" +
            "sonnel", ReplyAction="*")]
        SearchPersonnelResponse SearchPersonnel(SearchPersonnelRequest request);
        
        // CODEGEN: Esecuzione di un contratto di messaggio in cui i campi di intestazione del messaggio non sono tutti con wrapping.
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateways:personnelmanagement/PersonnelManagementGateway/SearchSis" +
            "temaSoftware", ReplyAction="*")]
        SearchSistemaSoftwareResponse SearchSistemaSoftware(SearchSistemaSoftwareRequest request);
        
        // CODEGEN: Esecuzione di un contratto di messaggio in cui i campi di intestazione del messaggio non sono tutti con wrapping.
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateways:personnelmanagement/PersonnelManagementGateway/SearchOrg" +
            "anization", ReplyAction="*")]
        SearchOrganizationResponse SearchOrganization(SearchOrganizationRequest request);
        
        // CODEGEN: Esecuzione di un contratto di messaggio in cui i campi di intestazione del messaggio non sono tutti con wrapping.
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateways:personnelmanagement/PersonnelManagementGateway/FindOrganiza" +
            "tion", ReplyAction="*")]
        FindOrganizationResponse FindOrganization(FindOrganizationRequest request);
        
        // CODEGEN: Esecuzione di un contratto di messaggio in cui i campi di intestazione del messaggio non sono tutti con wrapping.
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateways:personnelmanagement/PersonnelManagementGateway/UpdatePersonne" +
            "lRecord", ReplyAction="*")]
        UpdatePersonnelRecordResponse UpdatePersonnelRecord(UpdatePersonnelRecordRequest request);
        
        // CODEGEN: Esecuzione di un contratto di messaggio in cui i campi di intestazione del messaggio non sono tutti con wrapping.
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateways:personnelmanagement/PersonnelManagementGateway/UpdateOrgani" +
            "zationRecord", ReplyAction="*")]
        UpdateOrganizationRecordResponse UpdateOrganizationRecord(UpdateOrganizationRecordRequest request);
        
        // CODEGEN: Esecuzione di un contratto di messaggio in cui i campi di intestazione del messaggio non sono tutti con wrapping.
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateways:personnelmanagement/PersonnelManagementGateway/SaveOwnResp" +
            "onsibilityOperator", ReplyAction="*")]
        SaveOwnResponsibilityOperatorResponse SaveOwnResponsibilityOperator(SaveOwnResponsibilityOperatorRequest request);
        
        // CODEGEN: Esecuzione di un contratto di messaggio in cui i campi di intestazione del messaggio non sono tutti con wrapping.
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateways:personnelmanagement/PersonnelManagementGateway/AssociaMedi" +
            "coAFormaAssociativa", ReplyAction="*")]
        AssociaMedicoAFormaAssociativaResponse AssociaMedicoAFormaAssociativa(AssociaMedicoAFormaAssociativaRequest request);
        
        // CODEGEN: Esecuzione di un contratto di messaggio in cui i campi di intestazione del messaggio non sono tutti con wrapping.
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateways:personnelmanagement/PersonnelManagementGateway/CreaFormaA" +
            "ssociativa", ReplyAction="*")]
        CreaFormaAssociativaResponse CreaFormaAssociativa(CreaFormaAssociativaRequest request);
        
        // CODEGEN: Esecuzione di un contratto di messaggio in cui i campi di intestazione del messaggio non sono tutti con wrapping.
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateways:personnelmanagement/PersonnelManagementGateway/CercaFormaAsso" +
            "ciativa", ReplyAction="*")]
        CercaFormaAssociativaResponse CercaFormaAssociativa(CercaFormaAssociativaRequest request);
        
        // CODEGEN: Esecuzione di un contratto di messaggio in cui i campi di intestazione del messaggio non sono tutti con wrapping.
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateways:personnelmanagement/PersonnelManagementGateway/GetElencoMedi" +
            "ciAssociatiByFormaAssociativa", ReplyAction="*")]
        GetElencoMediciAssociatiByFormaAssociativaResponse GetElencoMediciAssociatiByFormaAssociativa(GetElencoMediciAssociatiByFormaAssociativaRequest request);
        
        // CODEGEN: Esecuzione di un contratto di messaggio in cui i campi di intestazione del messaggio non sono tutti con wrapping.
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateways:personnelmanagement/PersonnelManagementGateway/GetElencoMedi" +
            "ciAssociatiByMedico", ReplyAction="*")]
        GetElencoMediciAssociatiByMedicoResponse GetElencoMediciAssociatiByMedico(GetElencoMediciAssociatiByMedicoRequest request);
        
        // CODEGEN: Esecuzione di un contratto di messaggio in cui i campi di intestazione del messaggio non sono tutti con wrapping.
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateways:personnelmanagement/PersonnelManagementGateway/GetPersonnelS" +
            "tatus", ReplyAction="*")]
        GetPersonnelStatusResponse GetPersonnelStatus(GetPersonnelStatusRequest request);
        
        // CODEGEN: Esecuzione di un contratto di messaggio in cui i campi di intestazione del messaggio non sono tutti con wrapping.
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateways:personnelmanagement/PersonnelManagementGateway/GetMedicoSostit" +
            "uto", ReplyAction="*")]
        GetMedicoSostitutoResponse GetMedicoSostituto(GetMedicoSostitutoRequest request);
        
        // CODEGEN: Esecuzione di un contratto di messaggio in cui i campi di intestazione del messaggio non sono tutti con wrapping.
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateways:personnelmanagement/PersonnelManagementGateway/GetElencoSosti" +
            "tuzioni", ReplyAction="*")]
        GetElencoSostituzioniResponse GetElencoSostituzioni(GetElencoSostituzioniRequest request);
        
        // CODEGEN: Esecuzione di un contratto di messaggio in cui i campi di intestazione del messaggio non sono tutti con wrapping.
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateways:personnelmanagement/PersonnelManagementGateway/RimuoviMedic" +
            "oDaFormaAssociativa", ReplyAction="*")]
        RimuoviMedicoDaFormaAssociativaResponse RimuoviMedicoDaFormaAssociativa(RimuoviMedicoDaFormaAssociativaRequest request);
        
        // CODEGEN: Esecuzione di un contratto di messaggio in cui i campi di intestazione del messaggio non sono tutti con wrapping.
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateways:personnelmanagement/PersonnelManagementGateway/SetPersonne" +
            "lStatus", ReplyAction="*")]
        SetPersonnelStatusResponse SetPersonnelStatus(SetPersonnelStatusRequest request);
        
        // CODEGEN: Esecuzione di un contratto di messaggio in cui i campi di intestazione del messaggio non sono tutti con wrapping.
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateways:personnelmanagement/PersonnelManagementGateway/SostituisciMed" +
            "ico", ReplyAction="*")]
        SostituisciMedicoResponse SostituisciMedico(SostituisciMedicoRequest request);
        
        // CODEGEN: Esecuzione di un contratto di messaggio in cui i campi di intestazione del messaggio non sono tutti con wrapping.
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateways:personnelmanagement/PersonnelManagementGateway/GetAssunzioniRespons" +
            "abilitaOperatore", ReplyAction="*")]
        GetAssunzioniResponsabilitaOperatoreResponse GetAssunzioniResponsabilitaOperatore(GetAssunzioniResponsabilitaOperatoreRequest request);
        
        // CODEGEN: Esecuzione di un contratto di messaggio in cui i campi di intestazione del messaggio non sono tutti con wrapping.
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateways:personnelmanagement/PersonnelManagementGateway/EsisteAssunzi" +
            "oneResponsibilitaTraOperatorePaziente", ReplyAction="*")]
        EsisteAssunzioneResponsibilitaTraOperatorePazienteResponse EsisteAssunzioneResponsibilitaTraOperatorePaziente(EsisteAssunzioneResponsibilitaTraOperatorePazienteRequest request);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SessoEnum", Namespace="urn:medir:gateways:personnelmanagement:types:1.0")]
    public enum SessoEnum : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        M = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        F = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="-")]
        GeneratedMember = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TipoFormaAssociativa", Namespace="urn:medir:gateways:personnelmanagement:types:1.0")]
    public enum TipoFormaAssociativa : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        G = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        R = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TipoStatoAttivita", Namespace="urn:medir:gateways:personnelmanagement:types:1.0")]
    public enum TipoStatoAttivita : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        S = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        P = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        R = 3,
    }
}

#pragma warning restore 1591
