/*
 * Sends certificates through inviaMalattia and annullaMalattia to the gateway shared by the
 * "gateway" collection, then checks the receipts, the errors and the request mapping. Each test
 * certificate starts from the sample malattia/certificato.xml and is edited by a lambda. Inviata
 * reads back the request the library wrote to the gate-debugging log so its fields can be checked.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Elvetia.Lanvedor.Services.Tests
{
    [Collection("gateway")]
    public class MalattiaTests
    {
        const string Cf = "RSSMRA70A01H501U";
        /// <summary>
        /// Namespace of the request elements as they appear in the logged request.
        /// </summary>
        static readonly XNamespace inps = "urn:medir:gateway:sarBroker:inps:types:1.0";
        readonly LanvedorPDS pds = new LanvedorPDS();

        public MalattiaTests(GatewayFixture gateway)
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Assert.Equal("", pds.Login(Cf, "1007", "12345678", null));
        }

        /// <summary>The sample certificate malattia/certificato.xml, changed by cambia.</summary>
        static string Certificato(Action<XElement> cambia)
        {
            var certificato = XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "malattia", "certificato.xml"));
            cambia(certificato);
            return certificato.ToString();
        }

        /// <summary>The request sent for the certificate, as the gate-debugging log shows it.</summary>
        XElement Inviata(string certificato)
        {
            CdaTests.ConImpostazione("IsGateDebugging=true", () => pds.inviaMalattia(Cf, certificato));
            // Single fails unless the logged file holds exactly one InviaMalattiaRequest.
            return XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log", "Lanvedor", "InviaCertificato_Request.xml")).Descendants(inps + "InviaMalattiaRequest").Single();
        }

        [Fact]
        public void InviaMalattia_ThenAnnullaMalattia_GiveTheReceipts()
        {
            // The unchanged sample is sent, and the reply is XML whose root holds the new
            // IdCertificato.
            string id = (string)XDocument.Parse(pds.inviaMalattia(Cf, Certificato(c => { }))).Root.Element("IdCertificato");
            Assert.NotEmpty(id);
            // The cancellation sends the same certificate with a Receipt element carrying the id
            // just received.
            string annulla = Certificato(c => c.Add(new XElement("Receipt", new XElement("IdCertificato", id))));
            Assert.NotEmpty((string)XDocument.Parse(pds.annullaMalattia(Cf, annulla)).Root.Element("IdAnnullamento"));
            // A second cancellation of the same id fails with an Exception whose message names
            // that id.
            Assert.Equal("Certificato " + id + " non trovato per il lavoratore", Assert.Throws<Exception>(() => pds.annullaMalattia(Cf, annulla)).Message);
        }

        [Fact]
        public void InviaMalattia_Rejected_CarriesTheGatewaysDescription()
        {
            // Changing DataInizio makes the gateway reject the certificate. The outer Exception
            // has a fixed message, and the gateway's own description travels as InnerException.
            var e = Assert.Throws<Exception>(() => pds.inviaMalattia(Cf, Certificato(c => c.Element("DataInizio").Value = "2024-03-09")));
            Assert.Equal("Errore imprevisto nell'invio del certificato", e.Message);
            Assert.Equal("Data di inizio successiva alla data di fine", e.InnerException.Message);
        }

        [Fact]
        public void InviaMalattia_CivicoFromTheStreetOrSnc_ReperibilitaOnlyWithAStreet()
        {
            XElement richiesta = Inviata(Certificato(c => { }));
            XElement reperibilita = richiesta.Element(inps + "reperibilita").Element(inps + "indirizzo");
            Assert.Equal("Via Roma", (string)reperibilita.Element(inps + "via"));
            Assert.Equal("12/A", (string)reperibilita.Element(inps + "civico"));
            Assert.Equal("SNC", (string)richiesta.Element(inps + "residenza").Element(inps + "civico"));
            // With Via emptied, the request has no reperibilita element at all.
            Assert.Null(Inviata(Certificato(c => c.Element("Reperibilita").Element("Indirizzo").Element("Via").Value = "")).Element(inps + "reperibilita"));
        }
    }
}
