/*
 * Supplies an X.509 security token built from the certificate given to the constructor;
 * GetTokenCore adds nothing to the base provider.
 */
using System;
using System.IdentityModel;
using System.IdentityModel.Tokens;
using System.IdentityModel.Selectors;
using System.ServiceModel.Security;
using System.ServiceModel.Security.Tokens;

namespace Elvetia.Lanvedor.Services
{
    public class PatientSecurityTokenProvider : X509SecurityTokenProvider
    {
        public PatientSecurityTokenProvider(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate) : base(certificate) { }

        protected override SecurityToken GetTokenCore(TimeSpan timeout)
        {
            return base.GetTokenCore(timeout);
        }
    }
}
