/*
 * Stores the XML text of every outgoing WCF client request and incoming reply in static fields of
 * a MessageInspector class, so a later message replaces the earlier one.
 */
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.Security;
using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;
using Elvetia.Security;
using static NativeInterop.NativeCrypto;


namespace MessageInspection
{
    class WcfMessageInspector : System.ServiceModel.Dispatcher.IClientMessageInspector
    {

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            Elvetia.Lanvedor.Services.MessageInspector.xmlResponse = reply.ToString();
        }

        public object BeforeSendRequest(ref System.ServiceModel.Channels.Message request, IClientChannel channel)
        {
            Elvetia.Lanvedor.Services.MessageInspector.xmlRequest = request.ToString();
            // Returning null passes no correlation state to AfterReceiveReply.
            return null;
        }
    }
}
