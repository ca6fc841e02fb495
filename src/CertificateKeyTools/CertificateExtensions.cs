namespace CertificateKeyTools {
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using ResourceStrings;
    using System;
    using System.Text;
    using NCryptUtil = NativeInterop.NativeCryptoMethods;

    internal static class CertificateExtensions {
        public static void ExportProtectedKey(this X509Certificate2 certificate, string password) {
            KeyExportState state = new KeyExportState();
            state.Certificate = certificate;
            if (state.Certificate == null) {
                throw new ArgumentNullException(StringTable.Get(927032673 ^ 927023579));
            }
            state.RsaProvider = (RSACryptoServiceProvider)state.Certificate.PrivateKey;
            state.KeyHandle = IntPtr.Zero;
            state.PasswordBytes = Encoding.ASCII.GetBytes(password);
            NCryptUtil.wrapWinApi(state.AcquireKeyContext);
            NCryptUtil.wrapWinApi(state.ExportKeyBlob);
            NCryptUtil.wrapWinApi(state.DestroyKey);
        }

        private sealed class KeyExportState {
            public X509Certificate2 Certificate;
            public IntPtr KeyHandle;
            public RSACryptoServiceProvider RsaProvider;
            public byte[] PasswordBytes;

            internal bool AcquireKeyContext() {
                return NCryptUtil.CryptAcquireContextW(
                        ref KeyHandle,
                        RsaProvider.CspKeyContainerInfo.KeyContainerName,
                        RsaProvider.CspKeyContainerInfo.ProviderName,
                        RsaProvider.CspKeyContainerInfo.ProviderType,
                        NCryptUtil.Context.CRYPT_SILENT);
            }

            internal bool ExportKeyBlob() {
                return NCryptUtil.CryptSetProvParam(KeyHandle, NCryptUtil.ProvParam.PP_KEYEXCHANGE_PIN, PasswordBytes, 0u);
            }

            internal bool DestroyKey() {
                return NCryptUtil.CertSetCertificateContextProperty(Certificate.Handle, NCryptUtil.CertPropId.CERT_KEY_PROV_HANDLE_PROP_ID, 0u, KeyHandle);
            }
        }
    }
}
