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

				RSACryptoServiceProvider key = (RSACryptoServiceProvider)certificate.PrivateKey;
				IntPtr provider_handle = IntPtr.Zero;
				byte[] pin_buffer = Encoding.ASCII.GetBytes(pin);

				SafeNativeMethods.Execute(() => SafeNativeMethods.CryptAcquireContext(ref provider_handle, key.CspKeyContainerInfo.KeyContainerName, key.CspKeyContainerInfo.ProviderName, key.CspKeyContainerInfo.ProviderType, SafeNativeMethods.CryptContextFlags.Silent));
				SafeNativeMethods.Execute(() => SafeNativeMethods.CryptSetProvParam(provider_handle, SafeNativeMethods.CryptParameter.KeyExchangePin, pin_buffer, 0));
				SafeNativeMethods.Execute(() => SafeNativeMethods.CertSetCertificateContextProperty(certificate.Handle, SafeNativeMethods.CertificateProperty.CryptoProviderHandle, 0, provider_handle));
			}
			catch (Exception)
			{
				throw;
			}
		}
	}
}
