/*
 * Describes a custom token type named patientSecurityToken that a WCF binding can require, marking
 * it as asymmetric and usable for client and server authentication, and referencing it by the
 * X.509 thumbprint of the token.
 */
using System.IdentityModel;
using System.IdentityModel.Tokens;
using System.IdentityModel.Selectors;
using System.ServiceModel.Security;
using System.ServiceModel.Security.Tokens;

namespace Elvetia.Lanvedor.Services
{
    public class PatientSecurityTokenParameters : SecurityTokenParameters
    {
        public PatientSecurityTokenParameters()
            : base()
        {
        }

        protected override SecurityTokenParameters CloneCore()
        {
            // The class holds no state, so a clone is simply a new instance.
            return new PatientSecurityTokenParameters();
        }

        protected override void InitializeSecurityTokenRequirement(SecurityTokenRequirement requirement)
        {
            requirement.TokenType = "patientSecurityToken";
        }

        protected override System.IdentityModel.Tokens.SecurityKeyIdentifierClause CreateKeyIdentifierClause(System.IdentityModel.Tokens.SecurityToken token, System.ServiceModel.Security.Tokens.SecurityTokenReferenceStyle referenceStyle)
        {
            // The reference style argument is ignored; the token is always referenced by its
            // certificate thumbprint.
            return token.CreateKeyIdentifierClause<X509ThumbprintKeyIdentifierClause>();
        }

        protected override bool HasAsymmetricKey
        {
            get { return true; }
        }

        protected override bool SupportsClientAuthentication
        {
            get { return true; }
        }

        protected override bool SupportsClientWindowsIdentity
        {
            get { return true; }
        }

        protected override bool SupportsServerAuthentication
        {
            get { return true; }
        }
    }
}
