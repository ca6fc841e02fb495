/*
 * Copies the text of each outgoing request and incoming reply into shared static fields, and each
 * call overwrites the previous value.
 */
namespace ClientMessageLogging {
    using System.ServiceModel.Dispatcher;
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    internal class MessageLogInspector : IClientMessageInspector {
        public void AfterReceiveReply(ref Message reply, object correlationState) {
            Elvetia.Lanvedor.Services.MessageInspector.xmlResponse = reply.ToString();
        }

        public Object BeforeSendRequest(ref System.ServiceModel.Channels.Message request, IClientChannel channel) {
            Elvetia.Lanvedor.Services.MessageInspector.xmlRequest = request.ToString();
            // Returning null means AfterReceiveReply gets no correlation state.
            return null;
        }
    }
}
