/*
 * Sets a PIN on a certificate's RSA private key through native CryptoAPI calls. The key's
 * container, provider name and type are read from the managed provider, and a native provider
 * handle is opened on that container. The PIN is set on the handle, and the handle is then
 * attached to the certificate context. The three calls share one PinState and must run in that
 * order, because the second and third calls use the handle the first one fills in.
 */
namespace CertificateKeyTools {
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using ResourceStrings;
    using System;
    using System.Text;
    using CryptoApi = NativeInterop.NativeCryptoMethods;

    internal static class CertificateExtensions {
        public static void SetPinForPrivateKey(this X509Certificate2 certificate, string pin) {
            PinState state = new PinState();
            state.Certificate = certificate;
            if (state.Certificate == null) {
                throw new ArgumentNullException(StringTable.Get(927032673 ^ 927023579));
            }
            // A direct cast, so a private key of any other type throws InvalidCastException here.
            state.RsaProvider = (RSACryptoServiceProvider)state.Certificate.PrivateKey;
            state.ProviderHandle = IntPtr.Zero;
            // ASCII encoding turns any non-ASCII PIN character into '?', and a null pin throws
            // here.
            state.PinBytes = Encoding.ASCII.GetBytes(pin);
            CryptoApi.wrapWinApi(state.AcquireKeyContext);
            CryptoApi.wrapWinApi(state.SetKeyExchangePin);
            CryptoApi.wrapWinApi(state.SetCertificateProvider);
        }

        private sealed class PinState {
            public X509Certificate2 Certificate;
            public IntPtr ProviderHandle;
            public RSACryptoServiceProvider RsaProvider;
            public byte[] PinBytes;

            internal bool AcquireKeyContext() {
                return CryptoApi.CryptAcquireContextW(
                        ref ProviderHandle,
                        RsaProvider.CspKeyContainerInfo.KeyContainerName,
                        RsaProvider.CspKeyContainerInfo.ProviderName,
                        RsaProvider.CspKeyContainerInfo.ProviderType,
                        CryptoApi.Context.CRYPT_SILENT);
            }

            internal bool SetKeyExchangePin() {
                return CryptoApi.CryptSetProvParam(ProviderHandle, CryptoApi.ProvParam.PP_KEYEXCHANGE_PIN, PinBytes, 0u);
            }

            internal bool SetCertificateProvider() {
                // Storing the handle as a certificate property makes later use of this
                // certificate's key go through the handle that already has the PIN set.
                return CryptoApi.CertSetCertificateContextProperty(Certificate.Handle, CryptoApi.CertPropId.CERT_KEY_PROV_HANDLE_PROP_ID, 0u, ProviderHandle);
            }
        }
    }
}
