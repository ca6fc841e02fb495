/*
 * Attaches a PIN to a certificate's RSA private key: it silently opens the key's CSP container,
 * sets the key-exchange PIN on that handle, then stores the handle on the certificate context.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;


namespace Elvetia.Lanvedor.Services
{
	internal static class x509Certificate2Extension
	{
		public static void SetPinForPrivateKey(this X509Certificate2 certificate, string pin)
		{
			try
			{
				if (certificate == null)
					throw new ArgumentNullException("certificate");

				// The cast fails unless the private key is a CSP-backed RSA key.
				RSACryptoServiceProvider key = (RSACryptoServiceProvider)certificate.PrivateKey;
				IntPtr provider_handle = IntPtr.Zero;
				// The native call reads a NUL-terminated string; a null pin yields just the
				// terminator.
				byte[] pin_buffer = Encoding.ASCII.GetBytes(pin + "\0");

				// Each false return becomes an exception carrying the last Win32 error, so later
				// steps never run on a failed handle.
				NativeInterop.NativeCrypto.ThrowLastWin32ErrorIfFalse(() => NativeInterop.NativeCrypto.CryptAcquireContext(ref provider_handle, key.CspKeyContainerInfo.KeyContainerName, key.CspKeyContainerInfo.ProviderName, key.CspKeyContainerInfo.ProviderType, NativeInterop.NativeCrypto.CryptAcquireContextFlags.Silent));
				NativeInterop.NativeCrypto.ThrowLastWin32ErrorIfFalse(() => NativeInterop.NativeCrypto.CryptSetProvParam(provider_handle, NativeInterop.NativeCrypto.CRYPT_PARAM_TYPES.KeyExchangePin, pin_buffer, 0));
				// Binding the PIN-set handle to the certificate lets later key use reuse it.
				NativeInterop.NativeCrypto.ThrowLastWin32ErrorIfFalse(() => NativeInterop.NativeCrypto.CertSetCertificateContextProperty(certificate.Handle, NativeInterop.NativeCrypto.CertPropertyId.CryptoProviderHandle, 0, provider_handle));
			}
			catch (Exception)
			{
				throw;
			}
		}
	}
}
