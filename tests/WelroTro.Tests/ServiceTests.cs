/*
 * Runs XMLSoap's get and set calls against the Python service on port 8731, or once against a bare
 * HttpListener. The tests check the records read, faults passed on, batching with progress
 * reports, and the refusal of a reply whose trailing digest does not match.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using WelroTro.Controller;
using Xunit;

namespace WelroTro.Tests
{
    public class ServiceTests
    {
        const string Login = "martin@taxi.example";
        /// <summary>
        /// The service takes the password in Encode64's form, Base64 of its UTF-8 bytes, so the
        /// clear password is encoded once here.
        /// </summary>
        static readonly string Password = Crypt.Encode64("martin2026");

        [Fact]
        public void GetXmlSoapReadsTheRecordsOfTheService()
        {
            using (new Service())
            {
                XElement records = XMLSoap.getXMLSoap(Login, Password);

                // The service's data file holds ten records, and the newline inside an address
                // must survive the trip.
                Assert.Equal(10, records.Elements().Count());
                Assert.Equal("12 rue de la Paix\nBâtiment B", records.Elements("Prescripteur").Last().Element("Pre3").Value);
            }
        }

        [Fact]
        public void AReplyWhoseSha1DoesNotMatchIsRefusedAndEndsTheSynchroInError()
        {
            Directory.SetCurrentDirectory(Stubs.NewFolder());
            // A bare listener on the service's port replaces service.py so the reply can be
            // written by hand.
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:8731/");
                listener.Start();
                AsyncCallback answer = result =>
                {
                    HttpListenerContext context = listener.EndGetContext(result);
                    // The reply is an escaped empty Synchronisation element followed by forty
                    // zeros, the length of sha1's hexadecimal output (20 bytes, 2 digits each),
                    // which do not match the digest of that text.
                    byte[] reply = Encoding.UTF8.GetBytes("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>"
                        + "<getWithStatutResponse xmlns=\"Drasalix\"><return xmlns=\"\">&lt;Synchronisation /&gt;" + new string('0', 40)
                        + "</return></getWithStatutResponse></s:Body></s:Envelope>");
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    context.Response.OutputStream.Write(reply, 0, reply.Length);
                    context.Response.Close();
                };
                // Two answers are queued because two requests arrive: the direct getXMLSoap call
                // and the one manager_DoWork makes.
                listener.BeginGetContext(answer, null);
                listener.BeginGetContext(answer, null);

                Assert.Null(XMLSoap.getXMLSoap(Login, Password));

                // the synchronisation ends in error, not in success
                Manager manager = new Manager();
                ConfXML conf = new ConfXML("Taxi Martin");
                conf.Setlogin(Login);
                conf.SetMdp("martin2026");
                // manager_DoWork reads its configuration from the private m_conf field, so
                // reflection sets the field directly.
                typeof(Manager).GetField("m_conf", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(manager, conf);
                // Invoking by reflection wraps the thrown exception, so the message is read from
                // InnerException.
                TargetInvocationException error = Assert.Throws<TargetInvocationException>(() =>
                    typeof(Manager).GetMethod("manager_DoWork", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(manager,
                        new object[] { new BackgroundWorker { WorkerReportsProgress = true }, new DoWorkEventArgs(null) }));
                Assert.Equal("Erreur d'intégrité des données reçues", error.InnerException.Message);
            }
        }

        [Fact]
        public void AWrongPasswordComesBackAsAnInvalidPasswordFault()
        {
            using (new Service())
            {
                // A password one character off must come back as a FaultException with the
                // service's own code name.
                FaultException fault = Assert.Throws<FaultException>(() => XMLSoap.getXMLSoap(Login, Crypt.Encode64("martin2025")));

                Assert.Equal("INVALID_PASSWORD", fault.Code.Name);
            }
        }

        [Fact]
        public void SetXmlSoapSendsADocumentTheServiceStores()
        {
            using (Service service = new Service())
            {
                XElement sent = new XElement("Synchronisation", new XElement("Prescripteur",
                    new XElement("Pre1", "750000002"), new XElement("Pre2", "PETIT Claire"), new XElement("Pre3", "8 avenue Foch\nEscalier C")));

                XMLSoap.setXMLSoap(new BackgroundWorker { WorkerReportsProgress = true }, Login, Password, sent);

                // service.py writes what it accepts into its own copy of the data file, so reading
                // that file shows what arrived.
                XElement stored = XElement.Load(service.DataFile).Element("Synchronisation").Elements("Prescripteur").First();
                Assert.Equal("8 avenue Foch\nEscalier C", stored.Element("Pre3").Value);
            }
        }

        [Fact]
        public void SetXmlSoapSendsInBatchesOfAHundredAndReportsEach()
        {
            using (Service service = new Service())
            {
                // 250 records, each with a distinct ten-digit number; the expected 252 below means
                // the service's copy already held two.
                XElement sent = new XElement("Synchronisation", Enumerable.Range(0, 250).Select(i =>
                    new XElement("Complementaire", new XElement("Com1", "09" + i.ToString("00000000")))));
                List<int> progress = new List<int>();
                BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true };
                // Without a synchronisation context, ProgressChanged runs on pool threads, so the
                // list is locked.
                worker.ProgressChanged += (sender, e) => { lock (progress) progress.Add(e.ProgressPercentage); };

                XMLSoap.setXMLSoap(worker, Login, Password, sent);

                Assert.Equal(252, XElement.Load(service.DataFile).Element("Synchronisation").Elements("Complementaire").Count());
                // Reports arrive asynchronously, so the test waits up to 50 × 100 ms for two, then
                // a little more for any extra one.
                for (int i = 0; i < 50 && progress.Count < 2; i++)
                    Thread.Sleep(100);
                Thread.Sleep(200);
                // Exactly two reports, 75 and 100, are expected; they are sorted because their
                // order of arrival is not fixed.
                Assert.Equal(new[] { 75, 100 }, progress.OrderBy(p => p));
            }
        }

        [Fact]
        public void ARefusedBatchIsSavedAndItsFaultPassedOn()
        {
            // The refused batch is written as an xml*.xml file in the current directory, so a new
            // folder makes it the only match.
            Directory.SetCurrentDirectory(Stubs.NewFolder());
            using (new Service())
            {
                XElement sent = new XElement("Synchronisation", new XElement("Inconnu", new XElement("Inc1", "1")));

                FaultException fault = Assert.Throws<FaultException>(() =>
                    XMLSoap.setXMLSoap(new BackgroundWorker { WorkerReportsProgress = true }, Login, Password, sent));

                Assert.Equal("INVALID_XSD", fault.Code.Name);
                Assert.Equal("Inc1", XElement.Load(Directory.GetFiles(".", "xml*.xml").Single()).Element("Inconnu").Element("Inc1").Name.LocalName);
            }
        }
    }
}
