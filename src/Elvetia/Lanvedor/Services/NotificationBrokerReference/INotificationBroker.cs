/*
 * Declares the notification broker contract. Its single operation, GetNotifications, takes and
 * returns data contract types and can report two typed faults. The same file holds the
 * NotificationMessageStatus data contract enum that goes with this service namespace. No
 * XmlSerializerFormat is applied, so WCF's DataContractSerializer handles these messages.
 */
namespace Elvetia.Lanvedor.Services.NotificationBrokerReference {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.ServiceContractAttribute(Namespace="urn:medir:business:notificationbroker:service:1.0", ConfigurationName="NotificationBrokerReference.INotificationBroker")]
    public interface INotificationBroker {
        
        /// <summary>
        /// The request and reply must be signed and encrypted. The two declared faults use
        /// ProtectionLevel.None, however, so a binding that cannot protect faults can still deliver
        /// them. Callers receive these faults as FaultException&lt;ExpirationFaultException&gt; or
        /// FaultException&lt;GetNotificationsFaultException&gt;, and any other fault arrives
        /// untyped.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(ProtectionLevel=global::System.Net.Security.ProtectionLevel.EncryptAndSign, Action="urn:medir:gateway:notificationbroker:service:1.0:GetNotifications", ReplyAction="*")]
        [global::System.ServiceModel.FaultContractAttribute(typeof(ExpirationFaultException), Action="urn:medir:gateway:notificationbroker:service:1.0:GetNotifications", ProtectionLevel=global::System.Net.Security.ProtectionLevel.None, Name="ExpirationFaultException")]
        [global::System.ServiceModel.FaultContractAttribute(typeof(GetNotificationsFaultException), Action="urn:medir:gateway:notificationbroker:service:1.0:GetNotifications", ProtectionLevel=global::System.Net.Security.ProtectionLevel.None, Name="GetNotificationsFaultException")]
        NotificationResponse GetNotifications(NotificationRequest notificationRequest);
    }
    
    /// <summary>
    /// Each member is sent by its name, not its number, because no EnumMember sets a Value. For
    /// example, READY goes on the wire as "READY" and not as 2. Renaming a member therefore changes
    /// the wire format, while renumbering does not.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="NotificationMessageStatus", Namespace="urn:medir:business:notificationbroker:service:1.0")]
    public enum NotificationMessageStatus {
        
        /// <summary>
        /// SUSPENDED is 0, so an unset NotificationMessageStatus field holds this value by default.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        SUSPENDED = 0,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        WRITING = 1,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        READY = 2,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        SENT = 3,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        FETCH = 4,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        EXECUTE = 5,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        READ = 6,
    }
}
