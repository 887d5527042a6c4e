using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using WelroTro.Controller;
using Xunit;

namespace WelroTro.Tests
{
    public class UpdaterTests
    {
        /// <summary>
        /// The steps of Updater once the user said Yes, without its message boxes: the newer version
        /// on the update server, its files.xml, the file it lists downloaded, backed up and replaced.
        /// </summary>
        [Fact]
        public void ANewerVersionIsDownloadedAndReplacesTheListedFile()
        {
            Directory.SetCurrentDirectory(Stubs.NewFolder());
            File.WriteAllText("LisezMoi.txt", "WelroTro 1.0.0");
            // the test host does not read the program's application settings from app.config
            Properties.Settings.Default["UpdateBaseUrl"] = "http://127.0.0.1:8732/";
            Updater updater = new Updater();
            WebClient webClient = new WebClient();
            typeof(Updater).GetField("m_webClient", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(updater, webClient);
            Process server = Stubs.StartServer(8732, "-m", "http.server", "8732", "--bind", "127.0.0.1", "--directory", Stubs.Stub("update"));
            try
            {
                Assert.True((bool)Call(updater, "CheckIfNeedUpdate"));
                Call(updater, "GetFilesXml");
                Call(updater, "StartNextDownload");
                for (int i = 0; i < 50 && webClient.IsBusy; i++)
                    Thread.Sleep(100);
                Assert.True((bool)Call(updater, "ProcessFile"));

                // a downloaded file that cannot be moved into place, here into a missing folder, fails the update
                File.WriteAllText("LisezMoi.txt.dl", "WelroTro 1.0.2");
                typeof(Updater).GetField("m_indexedFileElements", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(updater,
                    new List<XElement> { new XElement("Fichier", new XElement("Nom", "LisezMoi.txt"), new XElement("Chemin", "absent/")) });
                Assert.False((bool)Call(updater, "ProcessFile"));
            }
            finally
            {
                server.Kill();
            }

            Assert.Equal("WelroTro 1.0.1\n", File.ReadAllText("LisezMoi.txt"));
            Assert.Equal("WelroTro 1.0.0", File.ReadAllText("LisezMoi.txt.bak"));
        }

        static object Call(Updater updater, string method)
        {
            return typeof(Updater).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(updater, null);
        }
    }
}
