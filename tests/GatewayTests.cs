/*
 * Starts a gateway process with mono from the test output folder, waits for it to be ready, and
 * stops it when the collection ends. xUnit builds one GatewayFixture for the "gateway" collection,
 * so every test class in that collection shares the process. Each test resets the current
 * directory, logs in, and builds a Main whose service clients are called against the gateway.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using Elvetia.Lanvedor.Services.NotificationBrokerReference;
using Xunit;

namespace Elvetia.Lanvedor.Services.Tests
{
    /// <summary>Starts the stand-in gateway from the tests' folder for the tests that call it, and ends it after.</summary>
    public class GatewayFixture : IDisposable
    {
        readonly Process gateway;

        public GatewayFixture()
        {
            // Output is redirected so the constructor can read the readiness line, and redirection
            // requires UseShellExecute to be false.
            gateway = Process.Start(new ProcessStartInfo("mono", "Gateway.exe") { WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false, RedirectStandardOutput = true });
            // Waits for the readiness line so no test calls the gateway too early; HasExited ends
            // the wait if the process stops first.
            while (gateway.StandardOutput.ReadLine() != "gateway pronto" && !gateway.HasExited) { }
        }

        public void Dispose()
        {
            gateway.Kill();
        }
    }

    /// <summary>
    /// Classes tagged with this name share one GatewayFixture instance.
    /// </summary>
    [CollectionDefinition("gateway")]
    public class GatewayCollection : ICollectionFixture<GatewayFixture> { }

    [Collection("gateway")]
    public class GatewayTests
    {
        protected readonly Main main;

        /// <summary>
        /// xUnit makes a new instance for each test, so this runs before every test and undoes any
        /// directory change an earlier test left.
        /// </summary>
        public GatewayTests(GatewayFixture gateway)
        {
            // The host runs from its own folder, where Lanvedor.config and cert/ are.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // Login returns an empty string on success; any other text is the error.
            Assert.Equal("", new LanvedorPDS().Login("RSSMRA70A01H501U", "1007", "12345678", null));
            main = new Main();
        }

        [Fact]
        public void IdentifyPatient_GivesThePatientOrNone()
        {
            var paziente = main.patientIdentityService.identifyPatient("vrdlgu80a41f205x");
            Assert.Equal("VERDI", paziente.Cognome);
            Assert.Equal(new DateTime(1980, 1, 1), paziente.DataNascita);
            Assert.Null(main.patientIdentityService.identifyPatient("XXXXXX00X00X000X"));
        }

        [Fact]
        public void GetCodiceRegionale_GivesTheOidOrNull()
        {
            Assert.Equal("2.16.840.1.113883.2.9.2.170.4.1.1234567", main.personnelManagementService.GetCodiceRegionale("RSSMRA70A01H501U"));
            Assert.Null(main.personnelManagementService.GetCodiceRegionale("XXXXXX00X00X000X"));
            // Lanvedor.config is read from the application folder while the current directory is another, which holds cert/.
            string altrove = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "cert")).Parent.FullName;
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cert", "2015fse.cer"), Path.Combine(altrove, "cert", "2015fse.cer"));
            Environment.CurrentDirectory = altrove;
            // The same OID comes back from the other directory.
            Assert.Equal("2.16.840.1.113883.2.9.2.170.4.1.1234567", main.personnelManagementService.GetCodiceRegionale("RSSMRA70A01H501U"));
        }

        [Fact]
        public void SaveOwnResponsabilityOperator_GivesTheGatewaysFlag()
        {
            Assert.True(main.personnelManagementService.SaveOwnResponsabilityOperator(new byte[] { 1, 2, 3 }));
        }

        [Fact]
        public void GetNotification_GivesTheMessagesAndSurfacesFaults()
        {
            var messaggi = main.notificationBroker.GetNotification(new NotificationRequest { SubscriberID = "RSSMRA70A01H501U" });
            Assert.Equal(new[] { "1", "2" }, Array.ConvertAll(messaggi, m => m.MessageID));
            Assert.Equal(NotificationMessageStatus.READY, messaggi[0].Status);
            // This subscriber's fault reaches the caller as a typed FaultException carrying
            // ExpirationFaultException.
            Assert.Throws<FaultException<ExpirationFaultException>>(() => main.notificationBroker.GetNotification(new NotificationRequest { SubscriberID = "NRIPLA65B02F205Z" }));
        }

        [Fact]
        public void GetSubscriptions_GivesThoseCoveringToday()
        {
            var deleghe = main.subscriptionManager.GetSubscriptions("RSSMRA70A01H501U");
            // Assert.Single fails unless exactly one subscription comes back, and returns that one
            // for the URN check.
            Assert.Equal("urn:delega:VRDLGU80A41F205X:1", Assert.Single(deleghe).URN);
        }

        [Fact]
        public void GateDebugging_LogsTheExchangeOnlyWhenOn()
        {
            string richiesta = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log", "Lanvedor", "identifyPatient_Request.xml");
            // Only this call runs inside ConImpostazione with IsGateDebugging=true; its request
            // and response are then looked for in the log files.
            CdaTests.ConImpostazione("IsGateDebugging=true", () => main.patientIdentityService.identifyPatient("BNCGNN75C12L219K"));
            Assert.Contains("BNCGNN75C12L219K", File.ReadAllText(richiesta));
            Assert.Contains("BIANCHI", File.ReadAllText(richiesta.Replace("_Request", "_Response")));
            main.patientIdentityService.identifyPatient("VRDLGU80A41F205X");
            // The second call runs without the setting, so the request file must still hold the
            // first call's code.
            Assert.DoesNotContain("VRDLGU80A41F205X", File.ReadAllText(richiesta));
        }
    }
}
