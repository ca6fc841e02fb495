/*
 * Extends WCF client credentials with a patient certificate and supplies it as a security token
 * for the custom token type "patientSecurityToken". PatientClientCredentials holds the certificate
 * and hands out the token manager. The config element lets an endpoint behavior in a configuration
 * file create these credentials. The token manager builds a PatientSecurityTokenProvider for that
 * token type and leaves every other request to the standard client behavior.
 */
using System.IdentityModel.Selectors;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.Security.Cryptography.X509Certificates;

namespace Elvetia.Lanvedor.Services
{
  public class PatientClientCredentials : ClientCredentials
  {
    public PatientClientCredentials()
      : base()
    {
    }

    /// <summary>
    /// The copy constructor carries PatientCertificate into the clone.
    /// </summary>
    protected PatientClientCredentials(PatientClientCredentials other)
      : base(other)
    {
      PatientCertificate = other.PatientCertificate;
    }

    public X509Certificate2 PatientCertificate { get; set; }

    public override SecurityTokenManager CreateSecurityTokenManager()
    {
      return new PatientClientCredentialsSecurityTokenManager(this);
    }

    /// <summary>
    /// WCF works on clones of client credentials, so CloneCore must return this type. A plain
    /// ClientCredentials clone would lose the custom token manager and the certificate.
    /// </summary>
    protected override ClientCredentials CloneCore()
    {
      return new PatientClientCredentials(this);
    }
  }

  public class PatientClientCredentialsConfigHandler : ClientCredentialsElement
  {
    public PatientClientCredentialsConfigHandler()
      : base()
    {
    }

    public override System.Type BehaviorType
    {
      get { return typeof(PatientClientCredentials); }
    }

    /// <summary>
    /// ApplyConfiguration copies the standard credential settings from the config element.
    /// PatientCertificate is not among them and stays null until it is set in code.
    /// </summary>
    protected override object CreateBehavior()
    {
      PatientClientCredentials cc = new PatientClientCredentials();
      ApplyConfiguration(cc);
      return cc;
    }
  }

  public class PatientClientCredentialsSecurityTokenManager : ClientCredentialsSecurityTokenManager
  {
    private PatientClientCredentials credentials;

    public PatientClientCredentialsSecurityTokenManager(PatientClientCredentials credentials)
      : base(credentials)
    {
      this.credentials = credentials;
    }

    public override SecurityTokenProvider CreateSecurityTokenProvider(SecurityTokenRequirement tokenRequirement)
    {
      SecurityTokenProvider stp = null;

      // The token type is matched by exact string. The provider receives the certificate as it is
      // at this moment, which may be null.
      if (tokenRequirement.TokenType == "patientSecurityToken")
        stp = new PatientSecurityTokenProvider(credentials.PatientCertificate);
      else
        stp = base.CreateSecurityTokenProvider(tokenRequirement);

      return stp;
    }

    public override SecurityTokenAuthenticator CreateSecurityTokenAuthenticator(SecurityTokenRequirement tokenRequirement, out SecurityTokenResolver outOfBandTokenResolver)
    {
      return base.CreateSecurityTokenAuthenticator(tokenRequirement, out outOfBandTokenResolver);
    }

    public override SecurityTokenSerializer CreateSecurityTokenSerializer(SecurityTokenVersion version)
    {
      return base.CreateSecurityTokenSerializer(version);
    }
  }
}
