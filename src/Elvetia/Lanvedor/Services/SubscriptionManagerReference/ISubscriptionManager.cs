#pragma warning disable 1591

namespace Elvetia.Lanvedor.Services.SubscriptionManagerReference {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:medir:business:notificationbroker:service:1.0", ConfigurationName="SubscriptionManagerReference.ISubscriptionManager")]
    public interface ISubscriptionManager {
        
        // CODEGEN: Esecuzione di un contratto di messaggio in cui i campi di intestazione del messaggio non sono tutti con wrapping.
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateway:notificationbroker:service:1.0:GetSubscriptionStatus", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Elvetia.Lanvedor.Services.SubscriptionManagerReference.ExpirationFaultException), Action="urn:medir:gateway:notificationbroker:service:1.0:GetSubscriptionStatus", ProtectionLevel=System.Net.Security.ProtectionLevel.EncryptAndSign, Name="ExpirationFaultException")]
        SubscriptionStatus GetSubscriptionStatus(SubscriptionStatusRequest SubscriptionStatusRequest);
        
        // CODEGEN: Esecuzione di un contratto di messaggio in cui i campi di intestazione del messaggio non sono tutti con wrapping.
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateway:notificationbroker:service:1.0:GetSubscriptions", ReplyAction="*")]
        SubscriptionsResponse GetSubscriptions(SubscriptionsRequest GetSubscriptionsRequest);
    }
}

#pragma warning restore 1591
