/*
 * Declares the patient management contract, with the two operations IdentifyPatient and
 * LoadScelta. Both require signed and encrypted messages and use the default
 * DataContractSerializer. The SessoEnum data contract is declared alongside, under the types
 * namespace.
 */
namespace Elvetia.Lanvedor.Services.PatientIdentityReference {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.ServiceContractAttribute(Namespace="urn:medir:gateways:patientmanagement:service:1.0", ConfigurationName="PatientIdentityReference.PatientManagementGateway")]
    public interface PatientManagementGateway {
        
        /// <summary>
        /// ReplyAction "*" accepts a reply with any action. This contract declares no fault
        /// contracts, so service faults reach the caller as untyped FaultException.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(ProtectionLevel=global::System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateways:patientmanagement/PatientManagementGateway/IdentifyPatient", ReplyAction="*")]
        IdentifyPatientResponse IdentifyPatient(IdentifyPatientRequest request);
        
        [global::System.ServiceModel.OperationContractAttribute(ProtectionLevel=global::System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateways:patientmanagement/PatientManagementGateway/LoadScelta", ReplyAction="*")]
        LoadSceltaResponse LoadScelta(LoadSceltaRequest request);
    }
    
    /// <summary>
    /// M and F are sent by their names. The zero member is sent as "-".
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="SessoEnum", Namespace="urn:medir:gateways:patientmanagement:types:1.0")]
    public enum SessoEnum {
        
        /// <summary>
        /// This member is 0 and so is the default value of any SessoEnum field that was never set.
        /// An unset field is therefore sent as "-", and an incoming "-" is read back as
        /// GeneratedMember.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute(Value="-")]
        GeneratedMember = 0,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        M = 1,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        F = 2,
    }
}
