// Stand-in for the regional health gateway (a server that can't be had here): one process on this machine
// serving the operations that the library calls, on its own data files (gateway-data/). It listens on the
// client endpoints of Lanvedor.config, with _ASLX replaced by each ASL in gateway-data/asl.txt, over the
// message security that Mono carries (mutual certificate, gateway.p12), and plainly at <address>/paziente for
// the calls that add the patient's token, which Mono can't send (README). Its token service is not rebuilt.
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Gateway
{
    static class Program
    {
        internal static string Dati(string file)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "gateway-data", file);
        }

        /// <summary>The element of the data file whose CodiceFiscale is codiceFiscale (any case), or null.</summary>
        internal static XElement Persona(string file, string codiceFiscale)
        {
            return XDocument.Load(Dati(file)).Root.Elements()
                .FirstOrDefault(e => string.Equals((string)e.Attribute("CodiceFiscale"), codiceFiscale, StringComparison.OrdinalIgnoreCase));
        }

        static void Main()
        {
            var servizi = new (string endpoint, object istanza, Type contratto)[]
            {
                ("PatientIdentityServiceGateway", new PatientService(), typeof(Elvetia.Lanvedor.Services.PatientIdentityReference.PatientManagementGateway)),
                ("PersonnelManagementServiceGateway", new PersonnelService(), typeof(IPersonnelGateway)),
                ("NotificationBrokerPort", new NotificationService(), typeof(Elvetia.Lanvedor.Services.NotificationBrokerReference.INotificationBroker)),
                ("SubscriptionManagerPort", new SubscriptionService(), typeof(Elvetia.Lanvedor.Services.SubscriptionManagerReference.ISubscriptionManager)),
                ("DocumentRepositoryPort", new RepositoryService(), typeof(Elvetia.Lanvedor.Services.DocumentRepositoryReference.DocumentRepositoryPortType)),
                ("DocumentRegistryPort", new RegistryService(), typeof(Elvetia.Lanvedor.Services.DocumentRegistryReference.DocumentRegistryPortType)),
                ("CertificatoPort", new InpsService(), typeof(Elvetia.Lanvedor.Services.INPSReference.SARBrokerINPSPortType)),
            };
            XElement client = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lanvedor.config")).Root.Element("system.serviceModel").Element("client");
            var certificato = new X509Certificate2(Dati("gateway.p12"), "gateway");
            foreach (string asl in File.ReadAllLines(Dati("asl.txt")).Where(l => l.Trim() != ""))
                foreach (var s in servizi)
                {
                    string indirizzo = (string)client.Elements("endpoint").Single(e => (string)e.Attribute("name") == s.endpoint).Attribute("address");
                    var host = new ServiceHost(s.istanza, new Uri(indirizzo.Replace("_ASLX", asl.Trim())));
                    // The plain endpoint first: Mono hands a request to the first endpoint whose address its own begins with.
                    host.AddServiceEndpoint(s.contratto, new CustomBinding(new TextMessageEncodingBindingElement(MessageVersion.Soap12WSAddressing10, Encoding.UTF8), new HttpTransportBindingElement()), "paziente");
                    host.AddServiceEndpoint(s.contratto, new CustomBinding(SecurityBindingElement.CreateMutualCertificateBindingElement(),
                        new TextMessageEncodingBindingElement(MessageVersion.Soap12WSAddressing10, Encoding.UTF8), new HttpTransportBindingElement()), "");
                    host.Description.Behaviors.Remove<ServiceCredentials>();
                    var credenziali = new ServiceCredentials();
                    credenziali.ServiceCertificate.Certificate = certificato;
                    credenziali.ClientCertificate.Authentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.None;
                    host.Description.Behaviors.Add(credenziali);
                    host.Open();
                }
            Console.WriteLine("gateway pronto");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
