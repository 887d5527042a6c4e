/*
 * Checks that ConfXML keeps each base's login and password in Sync.xml without clear text, reads
 * them back by base name, and blanks the password within the existing entry.
 */
using System.IO;
using WelroTro.Controller;
using Xunit;

namespace WelroTro.Tests
{
    public class CredentialsTests
    {
        [Fact]
        public void ConfXmlKeepsTheCredentialsOfEachBaseEncryptedInSyncXml()
        {
            // Sync.xml is read from the current directory, so a new empty folder means no earlier
            // test's entries are seen.
            Directory.SetCurrentDirectory(Stubs.NewFolder());

            new ConfXML("Taxi Martin").SetConf("martin@taxi.example", "martin2026");

            ConfXML saved = new ConfXML("Taxi Martin");
            Assert.Equal("martin@taxi.example", saved.Getlogin());
            Assert.Equal("martin2026", saved.GetMdp());
            Assert.Equal("", new ConfXML("Taxi Durand").GetMdp());
            Assert.DoesNotContain("martin", File.ReadAllText("Sync.xml"));

            // a wrong password clears the saved one, in the same Sheet
            saved.SetConf(saved.Getlogin(), "");
            Assert.Equal("", new ConfXML("Taxi Martin").GetMdp());
            Assert.Equal("martin@taxi.example", new ConfXML("Taxi Martin").Getlogin());
            // Only one Sheet is expected, so the second SetConf updates the entry rather than
            // appending one.
            Assert.Single(System.Xml.Linq.XElement.Load("Sync.xml").Elements("Sheet"));
        }
    }
}
