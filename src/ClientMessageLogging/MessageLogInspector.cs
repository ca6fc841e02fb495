namespace ClientMessageLogging {
    using System.ServiceModel.Dispatcher;
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using Diagnostics;

    internal class MessageLogInspector : IClientMessageInspector {
        public void AfterReceiveReply(ref Message reply, object correlationState) {
            MessageCapture.LastReply = reply.ToString();
        }

        public Object BeforeSendRequest(ref System.ServiceModel.Channels.Message request, IClientChannel channel) {
            MessageCapture.LastRequest = request.ToString();
            return null;
        }
    }
}
