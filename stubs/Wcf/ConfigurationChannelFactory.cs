// Stand-in for System.ServiceModel.Configuration.ConfigurationChannelFactory<TChannel>, which Mono's
// System.ServiceModel lacks; compiled into the library off Windows (README). It reads the named client
// endpoint, its customBinding and its credentials behaviour from the given configuration file and builds
// them as real objects, so the library's code (Utility.SetBinding, the patient token) works on them. Mono
// can't carry secure conversation over an issued token, so CreateChannel carries the call over mutual-
// certificate message security, with the client certificate and the scoped gateway certificate; with a
// supporting token added (the patient's certificate, which Mono can't send beside the client's) it
// carries the call plainly, to the gateway's plain endpoint at the address + "/paziente". The token
// service, a sign-in service, is not rebuilt.
using System.Linq;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Security.Tokens;
using System.Text;
using System.Xml.Linq;

namespace System.ServiceModel.Configuration
{
    public class ConfigurationChannelFactory<TChannel> : ChannelFactory<TChannel>
    {
        private ChannelFactory<TChannel> carrier;

        public ConfigurationChannelFactory(string endpointConfigurationName, System.Configuration.Configuration configuration, EndpointAddress remoteAddress)
            : this(XDocument.Load(configuration.FilePath).Root.Element("system.serviceModel"), endpointConfigurationName)
        {
        }

        private ConfigurationChannelFactory(XElement model, string name)
            : this(model, model.Element("client").Elements("endpoint").Single(e => (string)e.Attribute("name") == name))
        {
        }

        private ConfigurationChannelFactory(XElement model, XElement endpoint)
            : base(CreaBinding(Cerca(model.Element("bindings").Element("customBinding"), "binding", (string)endpoint.Attribute("bindingConfiguration"))), new EndpointAddress((string)endpoint.Attribute("address")))
        {
            XElement behavior = Cerca(model.Element("behaviors").Element("endpointBehaviors"), "behavior", (string)endpoint.Attribute("behaviorConfiguration"));
            foreach (XElement extension in behavior.Elements())
            {
                // The configured credentials type (its config handler's BehaviorType) takes the default's place.
                string type = (string)Cerca(model.Element("extensions").Element("behaviorExtensions"), "add", extension.Name.LocalName).Attribute("type");
                Endpoint.Behaviors.Remove<ClientCredentials>();
                Endpoint.Behaviors.Add((IEndpointBehavior)Activator.CreateInstance(((BehaviorExtensionElement)Activator.CreateInstance(Type.GetType(type, true))).BehaviorType));
            }
        }

        private static XElement Cerca(XElement parent, string tag, string name)
        {
            return parent.Elements(tag).Single(e => (string)e.Attribute("name") == name);
        }

        /// <summary>
        /// security (SecureConversation over an IssuedTokenForCertificate bootstrap), text, http.
        /// </summary>
        private static Binding CreaBinding(XElement binding)
        {
            XElement itp = binding.Element("security").Element("secureConversationBootstrap").Element("issuedTokenParameters");
            var issued = new IssuedSecurityTokenParameters((string)itp.Attribute("tokenType"), new EndpointAddress((string)itp.Element("issuer").Attribute("address")), null)
            {
                KeyType = System.IdentityModel.Tokens.SecurityKeyType.SymmetricKey,
                IssuerMetadataAddress = new EndpointAddress((string)itp.Element("issuerMetadata").Attribute("address"))
            };
            return new CustomBinding(
                SecurityBindingElement.CreateSecureConversationBindingElement(SecurityBindingElement.CreateIssuedTokenForCertificateBindingElement(issued), true),
                new TextMessageEncodingBindingElement(MessageVersion.Soap12WSAddressing10, Encoding.UTF8),
                new HttpTransportBindingElement());
        }

        public new TChannel CreateChannel()
        {
            var security = ((CustomBinding)Endpoint.Binding).Elements.Find<SecurityBindingElement>();
            var text = new TextMessageEncodingBindingElement(MessageVersion.Soap12WSAddressing10, Encoding.UTF8);
            bool paziente = security.EndpointSupportingTokenParameters.SignedEndorsing.Count > 0;
            Binding binding = paziente
                ? new CustomBinding(text, new HttpTransportBindingElement())
                : new CustomBinding(SecurityBindingElement.CreateMutualCertificateBindingElement(), text, new HttpTransportBindingElement());
            carrier = new ChannelFactory<TChannel>(binding, paziente ? new EndpointAddress(Endpoint.Address.Uri + "/paziente") : Endpoint.Address);
            carrier.Endpoint.Behaviors.Remove<ClientCredentials>();
            foreach (IEndpointBehavior behavior in Endpoint.Behaviors)
                carrier.Endpoint.Behaviors.Add(behavior);
            return carrier.CreateChannel();
        }

        protected override void OnAbort()
        {
            if (carrier != null)
                carrier.Abort();
            base.OnAbort();
        }
    }
}
