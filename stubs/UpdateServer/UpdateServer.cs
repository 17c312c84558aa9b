// Stand-in for the vendor's update server (not available here): serves, on 127.0.0.1, the update manifest that
// SysApplicationUpdater.ApplicationUpdater reads and the installers it links to. The real installer is a Windows
// setup program; in its place the stand-in serves a shell script that records that it was run.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UpdateServer
{
    public class UpdateServer : IDisposable
    {
        public const string Product = "PFC to PST Wizard";
        private readonly HttpListener m_listener = new HttpListener();
        private readonly string m_prefix;
        private readonly string m_version;

        /// <summary>
        /// Serves the manifest at /update.xml, offering the given version, and the demo and full installers.
        /// </summary>
        public UpdateServer(int port, string version)
        {
            m_prefix = "http://127.0.0.1:" + port + "/";
            m_version = version;
            m_listener.Prefixes.Add(m_prefix);
            m_listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = m_listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string path = context.Request.Url.AbsolutePath;
                string body = path == "/update.xml" ? Manifest() : path.EndsWith("_Setup.exe", StringComparison.Ordinal) ? Installer(path) : null;
                context.Response.StatusCode = body == null ? 404 : 200;
                byte[] bytes = Encoding.UTF8.GetBytes(body ?? "not found");
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private string Manifest()
        {
            return "<Updates><Product Name=\"" + Product + "\" Version=\"" + m_version + "\" DemoInstaller=\"" + m_prefix + "PelteNor_Demo_Setup.exe\" FullInstaller=\"" +
                m_prefix + "PelteNor_Full_Setup.exe\" /></Updates>";
        }

        private static string Installer(string path)
        {
            return "#!/bin/sh\n# Stand-in for the PFC to PST Wizard setup program" + path + ": records that it was run.\n" +
                "echo \"installed $0 $*\" >> \"${PELTENOR_INSTALLER_LOG:-${TMPDIR:-/tmp}/peltenor-installer.log}\"\n";
        }

        public void Dispose()
        {
            m_listener.Close();
        }

        /// <summary>
        /// UpdateServer.exe [port [version]]: serves until stopped (default 8765, version 3.1.0.0).
        /// </summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
            using (new UpdateServer(port, args.Length > 1 ? args[1] : "3.1.0.0"))
            {
                Console.WriteLine("Update server stand-in on http://127.0.0.1:" + port + "/update.xml");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
