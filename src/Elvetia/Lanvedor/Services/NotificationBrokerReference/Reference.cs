/*
 * DataContractSerializer shapes for the notification broker. There is a request naming a
 * subscriber, a response listing messages, and two fault contracts. The fault contracts have no
 * members, so they carry nothing beyond their names.
 */
namespace Elvetia.Lanvedor.Services.NotificationBrokerReference {
    [global::System.Runtime.Serialization.DataContractAttribute(Name="NotificationRequest", Namespace="urn:medir:business:notificationbroker:service:1.0")]
    public partial class NotificationRequest {
        /// <summary>
        /// IsRequired means deserializing a request without SubscriberID fails.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)] public string SubscriberID;
    }

    [global::System.Runtime.Serialization.DataContractAttribute(Name="NotificationResponse", Namespace="urn:medir:business:notificationbroker:service:1.0")]
    public partial class NotificationResponse {
        /// <summary>
        /// A reply without NotificationMessages leaves this null. The data contract serializer runs
        /// no constructors, so no empty array is put in its place.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()] public NotificationMessage[] NotificationMessages;
    }

    [global::System.Runtime.Serialization.DataContractAttribute(Name="NotificationMessage", Namespace="urn:medir:business:notificationbroker:service:1.0")]
    public partial class NotificationMessage {
        /// <summary>
        /// With no Order set, members go on the wire alphabetically: Body, then MessageID, then
        /// Status.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()] public string MessageID;
        [global::System.Runtime.Serialization.DataMemberAttribute()] public string Body;
        [global::System.Runtime.Serialization.DataMemberAttribute()] public NotificationMessageStatus Status;
    }

    [global::System.Runtime.Serialization.DataContractAttribute(Name="ExpirationFaultException", Namespace="urn:medir:business:notificationbroker:service:1.0")]
    public partial class ExpirationFaultException {
    }

    [global::System.Runtime.Serialization.DataContractAttribute(Name="GetNotificationsFaultException", Namespace="urn:medir:business:notificationbroker:service:1.0")]
    public partial class GetNotificationsFaultException {
    }
}
