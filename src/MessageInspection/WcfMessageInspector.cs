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

        public void AfterReceiveReply(ref Message o, object ab)
        {
            Elvetia.Lanvedor.Services.MessageInspector.xmlResponse = o.ToString();
        }

        public object BeforeSendRequest(ref System.ServiceModel.Channels.Message o, IClientChannel ab)
        {
            Elvetia.Lanvedor.Services.MessageInspector.xmlRequest = o.ToString();
            return null;
        }
    }
}
