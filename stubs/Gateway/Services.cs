// The stand-in gateway's services (see Program.cs): each answers from the data files in gateway-data/.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Xml.Linq;
using Elvetia.Lanvedor.Services.NotificationBrokerReference;
using Elvetia.Lanvedor.Services.PatientIdentityReference;
using Elvetia.Lanvedor.Services.PersonnelManagementReference;
using Elvetia.Lanvedor.Services.SubscriptionManagerReference;

namespace Gateway
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    class PatientService : PatientManagementGateway
    {
        public IdentifyPatientResponse IdentifyPatient(IdentifyPatientRequest request)
        {
            XElement p = Program.Persona("pazienti.xml", request.codiceFiscale);
            return new IdentifyPatientResponse
            {
                IdentifyPatientResult = p == null ? null : new Patient
                {
                    CodiceFiscale = (string)p.Attribute("CodiceFiscale"), Cognome = (string)p.Attribute("Cognome"), Nome = (string)p.Attribute("Nome"),
                    DataNascita = (DateTime)p.Attribute("DataNascita"), LuogoNascita = (string)p.Attribute("LuogoNascita"),
                    Sesso = (Elvetia.Lanvedor.Services.PatientIdentityReference.SessoEnum)Enum.Parse(typeof(Elvetia.Lanvedor.Services.PatientIdentityReference.SessoEnum), (string)p.Attribute("Sesso")), Indirizzo = (string)p.Attribute("Indirizzo")
                }
            };
        }

        /// <summary>
        /// Not served by this stub: every call ends in a FaultException, although the contract
        /// declares a LoadSceltaResponse.
        /// </summary>
        public LoadSceltaResponse LoadScelta(LoadSceltaRequest request) { throw new FaultException("LoadScelta non servito"); }
    }

    /// <summary>The operations of PersonnelManagementGateway that the library calls.</summary>
    [ServiceContract(Namespace = "urn:medir:gateways:personnelmanagement:service:1.0")]
    interface IPersonnelGateway
    {
        [OperationContract(Action = "urn:medir:gateways:personnelmanagement/PersonnelManagementGateway/IdentifyPersonnel", ReplyAction = "*")]
        IdentifyPersonnelResponse IdentifyPersonnel(IdentifyPersonnelRequest request);

        [OperationContract(Action = "urn:medir:gateways:personnelmanagement/PersonnelManagementGateway/SaveOwnResponsibilityOperator", ReplyAction = "*")]
        SaveOwnResponsibilityOperatorResponse SaveOwnResponsibilityOperator(SaveOwnResponsibilityOperatorRequest request);
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    class PersonnelService : IPersonnelGateway
    {
        readonly List<byte[]> documenti = new List<byte[]>();

        public IdentifyPersonnelResponse IdentifyPersonnel(IdentifyPersonnelRequest request)
        {
            XElement p = Program.Persona("personale.xml", request.codiceFiscale);
            return new IdentifyPersonnelResponse { IdentifyPersonnelResult = p == null ? null : new Personnel { OID = (string)p.Attribute("OID") } };
        }

        public SaveOwnResponsibilityOperatorResponse SaveOwnResponsibilityOperator(SaveOwnResponsibilityOperatorRequest request)
        {
            // Only a non-empty document is accepted, and it is kept in memory alone.
            bool valido = request.document != null && request.document.Length > 0;
            if (valido)
                documenti.Add(request.document);
            return new SaveOwnResponsibilityOperatorResponse { OwnResponsibilityOperatorResult = valido };
        }
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    class NotificationService : INotificationBroker
    {
        public NotificationResponse GetNotifications(NotificationRequest request)
        {
            // Mono's client reads every fault of this action as the first declared one, ExpirationFaultException,
            // so GetNotificationsFaultException is not sent: an unknown subscriber has no messages (README).
            XElement iscritto = XDocument.Load(Program.Dati("notifiche.xml")).Root.Elements().FirstOrDefault(e => (string)e.Attribute("id") == request.SubscriberID)
                ?? new XElement("iscritto", new XAttribute("scadenza", DateTime.MaxValue));
            if ((DateTime)iscritto.Attribute("scadenza") < DateTime.Today)
                throw new FaultException<Elvetia.Lanvedor.Services.NotificationBrokerReference.ExpirationFaultException>(new Elvetia.Lanvedor.Services.NotificationBrokerReference.ExpirationFaultException(), "Iscrizione scaduta: " + request.SubscriberID);
            return new NotificationResponse
            {
                NotificationMessages = iscritto.Elements().Select(m => new NotificationMessage
                {
                    MessageID = (string)m.Attribute("id"), Body = m.Value,
                    Status = (NotificationMessageStatus)Enum.Parse(typeof(NotificationMessageStatus), (string)m.Attribute("stato"))
                }).ToArray()
            };
        }
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    class SubscriptionService : ISubscriptionManager
    {
        public SubscriptionsResponse GetSubscriptions(SubscriptionsRequest request)
        {
            return new SubscriptionsResponse
            {
                Subscriptions = XDocument.Load(Program.Dati("deleghe.xml")).Root.Elements()
                    .Where(d => (string)d.Attribute("delegato") == request.SubscriberID && (DateTime)d.Attribute("dal") <= DateTime.Today && DateTime.Today <= (DateTime)d.Attribute("al"))
                    .Select(d => new Subscription { SubscriberID = request.SubscriberID, URN = (string)d.Attribute("urn") }).ToArray()
            };
        }

        /// <summary>
        /// Not served by this stub: every call ends in a FaultException instead of the
        /// SubscriptionStatus that the contract declares.
        /// </summary>
        public SubscriptionStatus GetSubscriptionStatus(SubscriptionStatusRequest request) { throw new FaultException("GetSubscriptionStatus non servito"); }
    }
}
