/*
 * Data-contract classes for the subscription manager's messages. Each sits in the notification
 * broker's XML namespace under the name given in its attribute, so DataContractSerializer reads
 * and writes it as that element. Renaming a C# class leaves the wire format alone, but changing
 * the Name or Namespace breaks matching with the service. Or and And are expression-node
 * collections, the two subscription requests build on ConsumerSubscription or Subscription, and
 * most of the rest on MessageBase, adding nothing of their own. Only SubscriptionsRequest and
 * SubscriptionsResponse declare members: the subscriber asked about, and the subscriptions
 * returned for it.
 */
namespace Elvetia.Lanvedor.Services.SubscriptionManagerReference {
    [System.Runtime.Serialization.DataContractAttribute(Name="Or", Namespace="urn:medir:business:notificationbroker:service:1.0")]
    public partial class Or : ExpressionNodeCollection { }

    [System.Runtime.Serialization.DataContractAttribute(Name="And", Namespace="urn:medir:business:notificationbroker:service:1.0")]
    public partial class And : ExpressionNodeCollection { }

    [System.Runtime.Serialization.DataContractAttribute(Name="Expires", Namespace="urn:medir:business:notificationbroker:service:1.0")]
    public partial class Expires : MessageBase { }

    [System.Runtime.Serialization.DataContractAttribute(Name="Identifier", Namespace="urn:medir:business:notificationbroker:service:1.0")]
    public partial class Identifier : MessageBase { }

    [System.Runtime.Serialization.DataContractAttribute(Name="NotificationSubscriptionRequest", Namespace="urn:medir:business:notificationbroker:service:1.0")]
    public partial class NotificationSubscriptionRequest : ConsumerSubscription { }

    [System.Runtime.Serialization.DataContractAttribute(Name="PublisherSubscriptionRequest", Namespace="urn:medir:business:notificationbroker:service:1.0")]
    public partial class PublisherSubscriptionRequest : Subscription { }

    [System.Runtime.Serialization.DataContractAttribute(Name="SubscriptionResponse", Namespace="urn:medir:business:notificationbroker:service:1.0")]
    public partial class SubscriptionResponse : MessageBase { }

    [System.Runtime.Serialization.DataContractAttribute(Name="NotificationSubscriptionResponse", Namespace="urn:medir:business:notificationbroker:service:1.0")]
    public partial class NotificationSubscriptionResponse : MessageBase { }

    [System.Runtime.Serialization.DataContractAttribute(Name="PublishSubscriptionResponse", Namespace="urn:medir:business:notificationbroker:service:1.0")]
    public partial class PublishSubscriptionResponse : MessageBase { }

    [System.Runtime.Serialization.DataContractAttribute(Name="UnsubscriptionRequest", Namespace="urn:medir:business:notificationbroker:service:1.0")]
    public partial class UnsubscriptionRequest : MessageBase { }

    [System.Runtime.Serialization.DataContractAttribute(Name="UnsubscriptionResponse", Namespace="urn:medir:business:notificationbroker:service:1.0")]
    public partial class UnsubscriptionResponse : MessageBase { }

    [System.Runtime.Serialization.DataContractAttribute(Name="SubscriptionRenewRequest", Namespace="urn:medir:business:notificationbroker:service:1.0")]
    public partial class SubscriptionRenewRequest : MessageBase { }

    [System.Runtime.Serialization.DataContractAttribute(Name="SubscriptionRenewResponse", Namespace="urn:medir:business:notificationbroker:service:1.0")]
    public partial class SubscriptionRenewResponse : MessageBase { }

    [System.Runtime.Serialization.DataContractAttribute(Name="SubscriptionStatus", Namespace="urn:medir:business:notificationbroker:service:1.0")]
    public partial class SubscriptionStatus : MessageBase { }

    [System.Runtime.Serialization.DataContractAttribute(Name="SubscriptionStatusRequest", Namespace="urn:medir:business:notificationbroker:service:1.0")]
    public partial class SubscriptionStatusRequest : MessageBase { }

    [System.Runtime.Serialization.DataContractAttribute(Name="SubscriptionsRequest", Namespace="urn:medir:business:notificationbroker:service:1.0")]
    public partial class SubscriptionsRequest : MessageBase {
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)] public string SubscriberID;
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="SubscriptionsResponse", Namespace="urn:medir:business:notificationbroker:service:1.0")]
    public partial class SubscriptionsResponse : MessageBase {
        [System.Runtime.Serialization.DataMemberAttribute()] public Subscription[] Subscriptions;
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="ExpirationFaultException", Namespace="urn:medir:business:notificationbroker:service:1.0")]
    public partial class ExpirationFaultException { }
}
