/*
 * Drives the main window through clicks at client-area points and checks what a user would see.
 * That covers the single-instance message, the prompts, links opened through the browser log, the
 * file count after adding files and folders, and the close confirmation. GuiCollection puts every
 * GUI test class in one collection with parallelization off, so they take turns at the one screen
 * and mouse.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;
using static PelteNor.Tests.Gui.PelteNorApp;

namespace PelteNor.Tests.Gui
{
    [CollectionDefinition("GUI", DisableParallelization = true)]
    public class GuiCollection
    {
    }

    /// <summary>
    /// The main window's jobs, driven as a user drives them. Points are in the main window's client area.
    /// </summary>
    [Collection("GUI")]
    public class MainWindowTests
    {
        /// <summary>
        /// y 13 is the menu bar row; the item sits 60 pixels right of the menu title, at itemY.
        /// </summary>
        private static void Menu(int menuX, int itemY)
        {
            ClickMain(menuX, 13);
            ClickMain(menuX + 60, itemY);
        }

        [Fact]
        public void StartOpensTheMainWindowOnceOnly()
        {
            using (PelteNorApp app = new PelteNorApp())
            {
                Process first = app.StartMain();
                Assert.True(Shows("menuStrip1"));

                // The second launch must show the already-running message and exit within 15
                // seconds after Return, while the first process keeps running.
                Process second = app.Start();
                ClickCentre(WaitFor("Another instance of application is already running."));
                Key("Return");
                Assert.True(second.WaitForExit(15000));
                Assert.False(first.HasExited);
            }
        }

        [Fact]
        public void ConvertWithoutFilesAsksForThemAndLinksOpenInTheBrowser()
        {
            using (PelteNorApp app = new PelteNorApp())
            {
                app.StartMain();
                // 400, 511 is the same convert point that ConversionTests clicks; with no files
                // added, it only prompts.
                ClickMain(400, 511);
                WaitFor("Please select files to convert.");
                Key("Return");
                Assert.True(Until(() => !Shows("Please select files to convert.")));

                // Eight clicks in all, counting the Menu call, each expected to add one line to
                // the browser log, in the order of the expected array.
                ClickMain(112, 591);
                ClickMain(670, 592);
                ClickMain(704, 592);
                ClickMain(737, 592);
                ClickMain(769, 592);
                ClickMain(714, 61);
                ClickMain(74, 13);
                Menu(123, 37);
                string[] expected =
                {
                    "www.vendor-software.example", "https://www.facebook.com/vendorsoftware", "https://twitter.com/vendorsoftware",
                    "https://plus.google.com/+vendorsoftware", "https://www.youtube.com/user/vendorsoftware", "https://www.vendor-software.example/support",
                    "https://www.vendor-software.example/buy/pfc-to-pst-wizard", "https://www.vendor-software.example/help/pfc-to-pst-wizard"
                };
                // Until's result is ignored so the Assert.Equal below shows the lines actually
                // logged; a missing log compares as empty.
                Until(() => File.Exists(app.BrowserLog) && File.ReadAllLines(app.BrowserLog).Length == expected.Length, 10000);
                Assert.Equal(expected, File.Exists(app.BrowserLog) ? File.ReadAllLines(app.BrowserLog) : new string[0]);
            }
        }

        [Fact]
        public void FilesAndFoldersAddOnlyPfcFiles()
        {
            using (PelteNorApp app = new PelteNorApp())
            {
                // A folder holding only a text file adds nothing: the count goes to 0 and no Add
                // File(s) box is waited for.
                File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(app.Home, "notes")).FullName, "read me.txt"), "no mail");
                app.StartMain();

                Menu(20, 59);
                XWindow browse = WaitFor("Browse For Folder");
                Thread.Sleep(1000);
                Click(browse.X + 99, browse.Y + 86);
                ClickCentre(In(browse, "OK"));
                WaitFor("Total File(s) : 0");

                // Creates pfcs/sub and returns pfcs, its parent.
                string pfcs = Directory.CreateDirectory(Path.Combine(app.Home, "pfcs", "sub")).Parent.FullName;
                File.WriteAllText(Path.Combine(pfcs, "a.pfc"), "a");
                File.WriteAllText(Path.Combine(pfcs, "sub", "b.pfc"), "b");
                File.WriteAllText(Path.Combine(pfcs, "sub", "c.txt"), "c");

                Menu(20, 37);
                WaitFor("Select PFC Files");
                Type(Path.Combine(pfcs, "a.pfc"));
                Key("Return");
                ClickCentre(In(WaitFor("Add File(s)"), "OK"));
                WaitFor("Total File(s) : 1");

                // Adding home again reaches b.pfc in the subfolder and skips both text files; the
                // count ends at 2, not 3, with a.pfc already listed.
                Menu(20, 59);
                browse = WaitFor("Browse For Folder");
                Thread.Sleep(1000);
                Click(browse.X + 99, browse.Y + 86);
                ClickCentre(In(browse, "OK"));
                ClickCentre(In(WaitFor("Add File(s)"), "OK"));
                WaitFor("Total File(s) : 2");
            }
        }

        [Fact]
        public void ExitAndClosingAskFirst()
        {
            using (PelteNorApp app = new PelteNorApp())
            {
                Process process = app.StartMain();
                Menu(20, 81);
                WaitFor("Do you want to close the application ?");
                // No must leave the app running; closing the window named Form1 asks the same
                // question, and Yes ends the process.
                ClickCentre(In(WaitFor("CyvaVex PFC to PST Wizard"), "No"));
                Assert.True(Until(() => !Shows("Do you want to close the application ?")));
                Assert.False(process.HasExited);

                Close(WaitFor("Form1"));
                WaitFor("Do you want to close the application ?");
                ClickCentre(In(WaitFor("CyvaVex PFC to PST Wizard"), "Yes"));
                Assert.True(process.WaitForExit(15000));
            }
        }
    }
}
