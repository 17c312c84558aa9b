/*
 * Runs whole conversions through the GUI on PFC files written by PfcFile into the test home, then
 * opens the resulting PST files with Aspose.Email and reads the saved CSV report. The helpers
 * chain in order: AddHomeAndConvert loads the files and opens the destination dialog, Destination
 * fills it in, Answer clears each message box, and SaveReport writes Report.csv. The tests cover
 * one PST per file under the demo cap of 10 items per folder, a single combined PST, and pause,
 * resume and stop during a long export.
 */
using System.IO;
using System.Linq;
using System.Threading;
using Aspose.Email.Storage.Pst;
using PelteNor.Tests.PFCReader;
using Xunit;
using static PelteNor.Tests.Gui.PelteNorApp;

namespace PelteNor.Tests.Gui
{
    /// <summary>
    /// The conversion, driven as a user drives it: PFC files in, the destination dialog, the export window, the report.
    /// </summary>
    [Collection("GUI")]
    public class ConversionTests
    {
        /// <summary>
        /// Adds every PFC file under the user's home folder (Personal in the folder dialog), then opens the destination dialog.
        /// </summary>
        private static XWindow AddHomeAndConvert(PelteNorApp app, int files)
        {
            // The waits matter. The folder tree gets a second to fill before the point for
            // Personal is clicked, and the file count must show the expected number before the
            // convert point is clicked.
            app.StartMain();
            ClickMain(20, 13);
            ClickMain(80, 59);
            XWindow browse = WaitFor("Browse For Folder");
                Thread.Sleep(1000);
            Click(browse.X + 99, browse.Y + 86);
            ClickCentre(In(browse, "OK"));
            ClickCentre(In(WaitFor("Add File(s)"), "OK"));
            WaitFor("Total File(s) : " + files);
            ClickMain(400, 511);
            return WaitFor("Browse Destination Path");
        }

        private static void Destination(XWindow dialog, string path)
        {
            Click(dialog.X + 294, dialog.Y + 34);
            Type(path);
            ClickCentre(In(dialog, "OK"));
        }

        private static void Answer(string message, string button)
        {
            // The helper also waits for the text to go, so a later WaitFor cannot match the box
            // that was just answered.
            WaitFor(message);
            ClickCentre(In(WaitFor("CyvaVex PFC to PST Wizard"), button));
            Assert.True(Until(() => !Shows(message)));
        }

        /// <summary>
        /// A report row without its size: file, success count, fail count, status.
        /// </summary>
        private static string[] Row(string[] report, string file)
        {
            // Single requires exactly one row naming the file. The size cell, cells[3], is dropped
            // and the rest is compared.
            string[] cells = report.Single(row => row.Contains(file)).Split(',');
            return new[] { cells[0], cells[1], cells[2], cells[4] };
        }

        private static void SaveReport(string path)
        {
            ClickCentre(WaitFor("Save Report"));
            WaitFor("Save As");
            Type(path);
            Key("Return");
            Answer("Report saved successfully.", "OK");
        }

        private static FolderInfo Folder(string pst, string name)
        {
            // Picks the one top folder whose name ends in .pfc; Single throws if there are none or
            // several, which fails the test.
            FolderInfo top = PersonalStorage.FromFile(pst).RootFolder.GetSubFolders().Single(f => f.DisplayName.EndsWith(".pfc"));
            return top.GetSubFolder(name);
        }

        [Fact]
        public void ConvertWritesAPstPerPfcFileWithinTheDemoLimitAndSavesTheReport()
        {
            using (PelteNorApp app = new PelteNorApp())
            {
                string pfcs = Directory.CreateDirectory(Path.Combine(app.Home, "pfcs")).FullName, output = Directory.CreateDirectory(Path.Combine(app.Root, "out")).FullName;
                PfcFile.Write(Path.Combine(pfcs, "big.pfc"), extraInboxMails: 10);
                PfcFile.Write(Path.Combine(pfcs, "small.pfc"));
                XWindow destination = AddHomeAndConvert(app, 2);

                // Pressing OK with no path typed gives the select-path prompt, and the same dialog
                // is then used for the real path.
                ClickCentre(In(destination, "OK"));
                Answer("Please select destination path to export.", "OK");
                Destination(destination, output);
                Answer("Demo version will export 10 items per folder.", "OK");
                Answer("Exporting completed successfully.", "OK");

                // big.pfc has 12 inbox mails, its 10 extra plus the 2 that small.pfc also has, and
                // the demo cap keeps 10 of them.
                Assert.Equal(10, Folder(Path.Combine(output, "big.pst"), "Inbox").ContentCount);
                Assert.Equal(new[] { "Hello C" }, Folder(Path.Combine(output, "big.pst"), "Sent").GetContents().Select(m => m.Subject));
                Assert.Equal(new[] { "Hello A", "Hello B" }, Folder(Path.Combine(output, "small.pst"), "Inbox").GetContents().Select(m => m.Subject));

                SaveReport(Path.Combine(output, "Report"));
                string[] report = File.ReadAllLines(Path.Combine(output, "Report.csv"));
                // The report may start with a byte order mark, which is trimmed before the header
                // is compared.
                Assert.Equal("Source File Name, Success Count, Fail Count, Size (KB), Status", report[0].TrimStart('\uFEFF'));
                // The counts trace the cap: big.pfc exports 10 inbox mails plus 1 sent mail for
                // 11, and the 2 inbox mails past the cap fail; small.pfc exports all 3 and none
                // fail.
                Assert.Equal(new[] { Path.Combine(pfcs, "big.pfc"), "11", "2", "Completed" }, Row(report, "big.pfc"));
                Assert.Equal(new[] { Path.Combine(pfcs, "small.pfc"), "3", "0", "Completed" }, Row(report, "small.pfc"));
                Assert.Equal(3, File.ReadAllLines(Path.Combine(output, "Report_Failed.csv")).Length);
            }
        }

        [Fact]
        public void CreateSingleFileTakesEveryPfcFileIntoOnePst()
        {
            using (PelteNorApp app = new PelteNorApp())
            {
                string pfcs = Directory.CreateDirectory(Path.Combine(app.Home, "pfcs")).FullName, output = Directory.CreateDirectory(Path.Combine(app.Root, "out")).FullName;
                PfcFile.Write(Path.Combine(pfcs, "one.pfc"));
                PfcFile.Write(Path.Combine(pfcs, "two.pfc"));
                XWindow destination = AddHomeAndConvert(app, 2);

                // With the single-file option ticked, the destination typed next is a PST file
                // path rather than a folder.
                ClickCentre(In(destination, "Create single (.pst) file"));
                Destination(destination, Path.Combine(output, "all.pst"));
                Answer("Demo version will export 10 items per folder.", "OK");
                Answer("Exporting completed successfully.", "OK");

                // Only all.pst is in the output folder, and it holds one top folder per PFC file,
                // each with its 2 inbox mails.
                Assert.Equal(new[] { "all.pst" }, Directory.GetFiles(output).Select(Path.GetFileName));
                FolderInfo[] tops = PersonalStorage.FromFile(Path.Combine(output, "all.pst")).RootFolder.GetSubFolders().Where(f => f.DisplayName.EndsWith(".pfc")).ToArray();
                Assert.Equal(2, tops.Length);
                Assert.All(tops, top => Assert.Equal(2, top.GetSubFolder("Inbox").ContentCount));
            }
        }

        [Fact]
        public void PauseHoldsTheExportResumeContinuesStopEndsIt()
        {
            using (PelteNorApp app = new PelteNorApp())
            {
                string output = Directory.CreateDirectory(Path.Combine(app.Root, "out")).FullName;
                // 300 extra folders make the export run long enough to pause, resume and stop it
                // midway.
                PfcFile.Write(Path.Combine(Directory.CreateDirectory(Path.Combine(app.Home, "pfcs")).FullName, "large.pfc"), extraFolders: 300);
                Destination(AddHomeAndConvert(app, 1), output);
                Answer("Demo version will export 10 items per folder.", "OK");

                ClickCentre(WaitFor("Pause"));
                WaitFor("Exporting Paused...");
                string pst = Path.Combine(output, "large.pst");
                Thread.Sleep(1500);
                // Two readings 1.5 seconds apart must match, showing that nothing is written while
                // the export is paused.
                long paused = new FileInfo(pst).Length;
                Thread.Sleep(1500);
                Assert.Equal(paused, new FileInfo(pst).Length);

                ClickCentre(WaitFor("Resume"));
                Assert.True(Until(() => new FileInfo(pst).Length > paused, 10000));

                ClickCentre(WaitFor("Stop"));
                Answer("Are you sure you want to stop the export process ?", "Yes");
                WaitFor("Exporting Stopped...");
                // After the stop, the size must hold still and no completion message may appear.
                long stopped = new FileInfo(pst).Length;
                Thread.Sleep(1500);
                Assert.Equal(stopped, new FileInfo(pst).Length);
                Assert.False(Shows("Exporting completed successfully."));
                // The export itself ends: the main window's file count is cleared once it has.
                Assert.True(Until(() => !Shows("Total File(s) : 1"), 10000));
                SaveReport(Path.Combine(output, "Report"));
                // Index 3 of Row is the status cell, which must read Stopped.
                Assert.Equal("Stopped", Row(File.ReadAllLines(Path.Combine(output, "Report.csv")), "large.pfc")[3]);
            }
        }
    }
}
