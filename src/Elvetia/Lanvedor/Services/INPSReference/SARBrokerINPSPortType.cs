/*
 * Declares the WCF service contract SARBrokerINPSPortType, with the two operations InviaMalattia
 * and AnnullaMalattia. Both use XmlSerializer message contracts and require signed and encrypted
 * messages.
 */
namespace Elvetia.Lanvedor.Services.INPSReference {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.ServiceContractAttribute(Namespace="urn:medir:gateway:sarBroker:inps:service:1.0", ConfigurationName="INPSReference.SARBrokerINPSPortType")]
    public interface SARBrokerINPSPortType {
        
        /// <summary>
        /// The Action must match the service's action string exactly. ReplyAction "*" accepts any
        /// reply action, and SupportFaults makes XmlSerializer handle faults as well.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(ProtectionLevel=global::System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateways:sarbroker:inps/SARBrokerINPSManagement/InviaMalattia", ReplyAction="*")]
        [global::System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        InviaMalattiaResponse InviaMalattia(InviaMalattiaRequest request);
        
        /// <summary>
        /// Has the same protection and formatting as InviaMalattia and differs only in its Action
        /// and message types.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(ProtectionLevel=global::System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateways:sarbroker:inps/SARBrokerINPSManagement/AnnullaMalattia", ReplyAction="*")]
        [global::System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        AnnullaMalattiaResponse AnnullaMalattia(AnnullaMalattiaRequest request);
    }
}
