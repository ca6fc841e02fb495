/*
 * Declares Win32 crypto imports from advapi32 and crypt32 that acquire a provider context, set a
 * provider parameter and attach a property to a certificate context, plus a helper that turns a
 * false result into a Win32Exception.
 */
using System;
using System.CodeDom;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace NativeInterop
{
    internal static partial class NativeCrypto
    {
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool CryptAcquireContext(ref IntPtr hProv, string pszContainer, string pszProvider, int dwProvType, CryptAcquireContextFlags dwFlags);
        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool CryptSetProvParam(System.IntPtr hProv, CRYPT_PARAM_TYPES param, [In] byte[] pbData, uint dwFlags);
        [DllImport("CRYPT32.DLL", SetLastError = true)]
        static internal extern bool CertSetCertificateContextProperty(IntPtr pCertContext, CertPropertyId dwPropId, uint dwFlags, IntPtr pvData);

        // Win32 values (wincrypt.h) of the members the callers use.
        public enum CryptAcquireContextFlags : uint { Silent = 0x40 }
        public enum CRYPT_PARAM_TYPES : uint { KeyExchangePin = 32 }
        public enum CertPropertyId : uint { CryptoProviderHandle = 1 }

        /// <summary>
        /// Callers wrap an import in the lambda. Because each import sets SetLastError,
        /// GetLastWin32Error returns that call's error code, as long as no other Win32 call runs in
        /// between.
        /// </summary>
        public static void ThrowLastWin32ErrorIfFalse(Func<bool> code)
        {
            if (!code())
            {
                throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
            }
        }
    }
}
