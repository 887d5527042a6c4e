/*
 * Finds the folder that holds stubs, makes temporary folders, runs the Python scripts, and waits
 * until a server's port accepts a connection. Service pairs a server process with its own copy of
 * the data file and kills the process on dispose. Tests run one at a time because they share port
 * 8731, the current directory and static settings.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelroTro.Tests
{
    /// <summary>
    /// The stand-ins of stubs/: sample bases made in a new folder, the service and update servers
    /// started on the ports app.config names.
    /// </summary>
    static class Stubs
    {
        public static readonly string Root = FindRoot();

        static string FindRoot()
        {
            DirectoryInfo folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Climbs from the test binaries' folder until a folder holds stubs; past the root
            // Parent is null and the loop throws.
            while (!Directory.Exists(Path.Combine(folder.FullName, "stubs")))
                folder = folder.Parent;
            return folder.FullName;
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "welrotro-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>Makes the sample bases in a new folder, returns the path of Taxi Martin's.</summary>
        public static string MakeBases()
        {
            string folder = NewFolder();
            // Waits for the script so the bases exist before the path is returned.
            Python(Stub("make_bases.py"), folder).WaitForExit();
            return Path.Combine(folder, "TaxiMartin.mdb");
        }

        public static string Stub(string name)
        {
            return Path.Combine(Root, "stubs", name);
        }

        public static Process Python(params string[] args)
        {
            // Each argument is wrapped in double quotes so that a path with spaces stays one
            // argument; python3 must be on the PATH.
            return Process.Start(new ProcessStartInfo("python3", "\"" + string.Join("\" \"", args) + "\"") { UseShellExecute = false });
        }

        public static Process StartServer(int port, params string[] args)
        {
            Process server = Python(args);
            // Polls up to 100 times at 100 ms, about ten seconds, and the first successful connect
            // shows that the server is listening.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                        return server;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new Exception("stand-in server not started on port " + port);
        }
    }

    /// <summary>The service stand-in on a new copy of its data.</summary>
    public sealed class Service : IDisposable
    {
        /// <summary>
        /// Each instance gets a new folder, so the server's writes never reach
        /// stubs/service_data.xml.
        /// </summary>
        public readonly string DataFile = Path.Combine(Stubs.NewFolder(), "service_data.xml");
        private readonly Process m_server;

        public Service()
        {
            File.Copy(Stubs.Stub("service_data.xml"), DataFile);
            m_server = Stubs.StartServer(8731, Stubs.Stub("service.py"), "8731", DataFile);
        }

        public void Dispose()
        {
            // Killing and waiting frees port 8731 before the next test starts a server on it.
            m_server.Kill();
            m_server.WaitForExit();
        }
    }
}
