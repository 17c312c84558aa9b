using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;
using static PelteNor.Tests.Gui.PelteNorApp;

namespace PelteNor.Tests.Gui
{
    /// <summary>
    /// Help > About Us against the update server stand-in. Points are in the About box.
    /// </summary>
    [Collection("GUI")]
    public class AboutTests
    {
        /// <summary>
        /// The first click opens the menu and the second picks its item, as in the main window's
        /// Menu helper; the pause gives the box time to settle before the offset clicks.
        /// </summary>
        private static XWindow OpenAbout()
        {
            ClickMain(123, 13);
            ClickMain(183, 59);
            XWindow about = WaitFor("About Us");
            Thread.Sleep(1500);
            return about;
        }

        [Fact]
        public void NewerVersionDownloadsAndInstallsOnClosing()
        {
            using (PelteNorApp app = new PelteNorApp())
            {
                int port = FreePort();
                app.UseUpdatePort(port);
                using (new UpdateServer.UpdateServer(port, "3.1.0.0"))
                {
                    Process process = app.StartMain();
                    XWindow about = OpenAbout();
                    Click(about.X + 256, about.Y + 148);
                    WaitFor("Download Completed");
                    // The demo installer, not the full one, is saved under Updates in the program
                    // folder.
                    Assert.True(File.Exists(Path.Combine(app.ProgramFolder, "Updates", "PelteNor_Demo_Setup.exe")));
                    WaitFor("Do you want to install updates ? If YES Application will get closed for update.");
                    ClickCentre(In(WaitFor("CyvaVex PFC to PST Wizard"), "Yes"));
                    Assert.True(process.WaitForExit(15000));
                    // Until polls because the log appears only once the served script has run.
                    Assert.True(Until(() => File.Exists(app.InstallerLog)));
                    Assert.Contains("PelteNor_Demo_Setup.exe", File.ReadAllText(app.InstallerLog));
                }
            }
        }

        [Fact]
        public void FailedDownloadOffersNoInstall()
        {
            using (PelteNorApp app = new PelteNorApp())
            {
                int port = FreePort();
                app.UseUpdatePort(port);
                XWindow about;
                using (new UpdateServer.UpdateServer(port, "3.1.0.0"))
                {
                    app.StartMain();
                    about = OpenAbout();
                }
                // The server was disposed when its using block closed, so this check has nothing
                // to reach.
                Click(about.X + 256, about.Y + 148);
                Thread.Sleep(3000);
                Assert.False(Shows("Download Completed"));
                Click(about.X + 276, about.Y + 314);
                Assert.True(Until(() => !Shows("About Us")));
                Assert.False(Shows("Do you want to install updates ? If YES Application will get closed for update."));
            }
        }

        [Fact]
        public void UpToDateOrOfflineOffersNoDownload()
        {
            using (PelteNorApp app = new PelteNorApp())
            {
                int port = FreePort();
                app.UseUpdatePort(port);
                app.StartMain();
                XWindow about = OpenAbout();
                Click(about.X + 256, about.Y + 148);
                // With no server running yet, this second point is expected to log the
                // issue-report page to the browser log.
                Click(about.X + 72, about.Y + 314);
                Assert.True(Until(() => File.Exists(app.BrowserLog)));
                Assert.Equal(new[] { "https://www.vendor-software.example/support/report-issue" }, File.ReadAllLines(app.BrowserLog));
                Click(about.X + 276, about.Y + 314);
                Assert.True(Until(() => !Shows("About Us")));

                using (new UpdateServer.UpdateServer(port, "3.0.0.0"))
                {
                    about = OpenAbout();
                    Click(about.X + 256, about.Y + 148);
                    Thread.Sleep(2000);
                    Click(about.X + 276, about.Y + 314);
                    Assert.True(Until(() => !Shows("About Us")));
                }
                Assert.False(Directory.Exists(Path.Combine(app.ProgramFolder, "Updates")));
                Assert.False(Shows("Do you want to install updates ? If YES Application will get closed for update."));
            }
        }
    }
}
