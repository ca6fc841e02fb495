/*
 * Captures the last outgoing request and incoming reply of any client endpoint that has
 * MyEndpointBehavior attached, keeping them as text in two static fields that the service classes
 * write to the debug log.
 */
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;

namespace Elvetia.Lanvedor.Services
{
    /// <summary>
    /// Ultimi messaggi xml di richiesta e di risposta scambiati con i servizi
    /// </summary>
    static class MessageInspector
    {
        /// <summary>
        /// Shared by all endpoints and threads; each exchange overwrites them, so they hold only
        /// the most recent request and reply.
        /// </summary>
        internal static string xmlRequest = string.Empty;
        internal static string xmlResponse = string.Empty;
    }

    internal class MyclientMessageInspector : IClientMessageInspector
    {
        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            MessageInspector.xmlResponse = reply.ToString();
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            MessageInspector.xmlRequest = request.ToString();
            return null;
        }
    }

    internal class MyEndpointBehavior : IEndpointBehavior
    {
        public void AddBindingParameters(ServiceEndpoint serviceEndpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint serviceEndpoint, ClientRuntime behavior)
        {
            // Registers the inspector on the client runtime; the other behavior hooks leave the
            // endpoint unchanged.
            behavior.MessageInspectors.Add(new MyclientMessageInspector());
        }

        public void ApplyDispatchBehavior(ServiceEndpoint serviceEndpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint serviceEndpoint)
        {
        }
    }
}
