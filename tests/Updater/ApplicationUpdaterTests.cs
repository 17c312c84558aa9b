using System.ComponentModel;
using System.IO;
using System.Threading;
using PelteNor.Tests.Gui;
using SysApplicationUpdater;
using Xunit;

namespace PelteNor.Tests.Updater
{
    public class ApplicationUpdaterTests
    {
        [Fact]
        public void ReadsTheManifestAndDownloadsTheInstaller()
        {
            int port = PelteNorApp.FreePort();
            using (new UpdateServer.UpdateServer(port, "3.1.0.0"))
            {
                ApplicationUpdater updater = new ApplicationUpdater("http://127.0.0.1:" + port + "/update.xml");
                Assert.False(updater.Load("Another Product"));
                Assert.True(updater.Load("PFC to PST Wizard"));
                Assert.Equal("3.1.0.0", updater.RetrieveUpdatedVersion());
                Assert.Equal("http://127.0.0.1:" + port + "/PelteNor_Demo_Setup.exe", updater.RetrieveUpdatedInstallerLink(true));
                string full = updater.RetrieveUpdatedInstallerLink(false);
                Assert.Equal("http://127.0.0.1:" + port + "/PelteNor_Full_Setup.exe", full);

                string folder = Path.Combine(Path.GetTempPath(), "upd" + port);
                ManualResetEvent done = new ManualResetEvent(false);
                AsyncCompletedEventArgs completion = null;
                // The handler is subscribed before the download starts so an early completion is
                // not missed; completion is assigned before Set, so it is visible after WaitOne.
                updater.eventDownloadComplete += (sender, e) => { completion = e; done.Set(); };
                string installer = updater.DownloadingInstaller(full, folder);
                // The file is only read after the completion event has fired, which is allowed up
                // to 20 seconds.
                Assert.True(done.WaitOne(20000));
                Assert.Null(completion.Error);
                Assert.Equal(Path.Combine(folder, "PelteNor_Full_Setup.exe"), installer);
                // The served installer is a shell script, so its text starts with the shebang
                // line.
                Assert.StartsWith("#!/bin/sh", File.ReadAllText(installer));
                Directory.Delete(folder, true);
            }
            // The server has been disposed here, so Load gets no manifest and returns false.
            Assert.False(new ApplicationUpdater("http://127.0.0.1:" + port + "/update.xml").Load("PFC to PST Wizard"));
        }
    }
}
