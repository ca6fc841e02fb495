#pragma warning disable 1591

namespace Elvetia.Lanvedor.Services.SubscriptionManagerReference {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MessageBase", Namespace="urn:medir:business:notificationbroker:service:1.0")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ExpressionNode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(XPathFilter))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ExpressionNodeCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Or))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(And))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Subscription))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Expires))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Identifier))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConsumerSubscription))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Delivery))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(NotificationSubscriptionRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PublisherSubscriptionRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SubscriptionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(NotificationSubscriptionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PublishSubscriptionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UnsubscriptionRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UnsubscriptionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SubscriptionRenewRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SubscriptionRenewResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SubscriptionStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SubscriptionsRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SubscriptionsResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SubscriptionStatusRequest))]
    public partial class MessageBase : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <remarks/>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExpressionNode", Namespace="urn:medir:business:notificationbroker:service:1.0")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(XPathFilter))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ExpressionNodeCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Or))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(And))]
    public partial class ExpressionNode : MessageBase {
        
        private bool IsNegatedField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool IsNegated {
            get {
                return this.IsNegatedField;
            }
            set {
                if ((this.IsNegatedField.Equals(value) != true)) {
                    this.IsNegatedField = value;
                    this.RaisePropertyChanged("IsNegated");
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="XPathFilter", Namespace="urn:medir:business:notificationbroker:service:1.0")]
    public partial class XPathFilter : ExpressionNode {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string XPathMessageFilterField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string XPathMessageFilter {
            get {
                return this.XPathMessageFilterField;
            }
            set {
                if ((object.ReferenceEquals(this.XPathMessageFilterField, value) != true)) {
                    this.XPathMessageFilterField = value;
                    this.RaisePropertyChanged("XPathMessageFilter");
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExpressionNodeCollection", Namespace="urn:medir:business:notificationbroker:service:1.0")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Or))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(And))]
    public partial class ExpressionNodeCollection : ExpressionNode {
        
        private ExpressionNode[] ExpressionNodesAccessorField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ExpressionNode[] ExpressionNodesAccessor {
            get {
                return this.ExpressionNodesAccessorField;
            }
            set {
                if ((object.ReferenceEquals(this.ExpressionNodesAccessorField, value) != true)) {
                    this.ExpressionNodesAccessorField = value;
                    this.RaisePropertyChanged("ExpressionNodesAccessor");
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Subscription", Namespace="urn:medir:business:notificationbroker:service:1.0")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConsumerSubscription))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(NotificationSubscriptionRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PublisherSubscriptionRequest))]
    public partial class Subscription : MessageBase {
        
        private Expires ExpiresField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Identifier IdentifierField;
        
        private string SubscriberIDField;
        
        private string URNField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public Expires Expires {
            get {
                return this.ExpiresField;
            }
            set {
                if ((object.ReferenceEquals(this.ExpiresField, value) != true)) {
                    this.ExpiresField = value;
                    this.RaisePropertyChanged("Expires");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Identifier Identifier {
            get {
                return this.IdentifierField;
            }
            set {
                if ((object.ReferenceEquals(this.IdentifierField, value) != true)) {
                    this.IdentifierField = value;
                    this.RaisePropertyChanged("Identifier");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string SubscriberID {
            get {
                return this.SubscriberIDField;
            }
            set {
                if ((object.ReferenceEquals(this.SubscriberIDField, value) != true)) {
                    this.SubscriberIDField = value;
                    this.RaisePropertyChanged("SubscriberID");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string URN {
            get {
                return this.URNField;
            }
            set {
                if ((object.ReferenceEquals(this.URNField, value) != true)) {
                    this.URNField = value;
                    this.RaisePropertyChanged("URN");
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConsumerSubscription", Namespace="urn:medir:business:notificationbroker:service:1.0")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(NotificationSubscriptionRequest))]
    public partial class ConsumerSubscription : Subscription {
        
        private Delivery DeliveryField;
        
        private ExpressionNode DocumentFilterField;
        
        private ExpressionNode TopicFilterField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public Delivery Delivery {
            get {
                return this.DeliveryField;
            }
            set {
                if ((object.ReferenceEquals(this.DeliveryField, value) != true)) {
                    this.DeliveryField = value;
                    this.RaisePropertyChanged("Delivery");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ExpressionNode DocumentFilter {
            get {
                return this.DocumentFilterField;
            }
            set {
                if ((object.ReferenceEquals(this.DocumentFilterField, value) != true)) {
                    this.DocumentFilterField = value;
                    this.RaisePropertyChanged("DocumentFilter");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ExpressionNode TopicFilter {
            get {
                return this.TopicFilterField;
            }
            set {
                if ((object.ReferenceEquals(this.TopicFilterField, value) != true)) {
                    this.TopicFilterField = value;
                    this.RaisePropertyChanged("TopicFilter");
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Delivery", Namespace="urn:medir:business:notificationbroker:service:1.0")]
    public partial class Delivery : MessageBase {
        
        private string BindingTypeField;
        
        private string DeliveryModeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NotifyToField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string BindingType {
            get {
                return this.BindingTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.BindingTypeField, value) != true)) {
                    this.BindingTypeField = value;
                    this.RaisePropertyChanged("BindingType");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string DeliveryMode {
            get {
                return this.DeliveryModeField;
            }
            set {
                if ((object.ReferenceEquals(this.DeliveryModeField, value) != true)) {
                    this.DeliveryModeField = value;
                    this.RaisePropertyChanged("DeliveryMode");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NotifyTo {
            get {
                return this.NotifyToField;
            }
            set {
                if ((object.ReferenceEquals(this.NotifyToField, value) != true)) {
                    this.NotifyToField = value;
                    this.RaisePropertyChanged("NotifyTo");
                }
            }
        }
    }
}

#pragma warning restore 1591
