using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;

namespace PelteNor.Tests.Gui
{
    /// <summary>
    /// A top-level or child X window as xwininfo lists it: Mono's WinForms names each control's window after its text.
    /// </summary>
    public class XWindow
    {
        public string Id;
        public string Name;
        public int X, Y, Width, Height;
    }

    /// <summary>
    /// Runs PelteNor.exe as start.sh does, from a fresh copy of the program folder with a HOME of its own,
    /// on the tests' X display; drives it with xdotool and reads its windows with xwininfo.
    /// </summary>
    public sealed class PelteNorApp : IDisposable
    {
        /// <summary>
        /// Two levels up from the test output folder. stubs/ and PelteNor/ are found from here.
        /// </summary>
        private static readonly string Repository = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", ".."));
        /// <summary>
        /// A fresh folder per instance, so tests never share a program folder, home or logs.
        /// Dispose deletes it.
        /// </summary>
        public readonly string Root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "app" + Guid.NewGuid().ToString("N"))).FullName;
        public readonly string ProgramFolder, Home, BrowserLog, InstallerLog;
        private readonly List<Process> processes = new List<Process>();

        public PelteNorApp()
        {
            ProgramFolder = Directory.CreateDirectory(Path.Combine(Root, "program")).FullName;
            Home = Directory.CreateDirectory(Path.Combine(Root, "home")).FullName;
            BrowserLog = Path.Combine(Root, "iexplore.log");
            InstallerLog = Path.Combine(Root, "installer.log");
            // The test output folder becomes the program folder: PelteNor.exe runs from here, and
            // the plug-in tests load PelteNor.Tests.dll by name from here.
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
                File.Copy(file, Path.Combine(ProgramFolder, Path.GetFileName(file)));
            // Overwrite is needed because the copy above already put a config here.
            File.Copy(BuiltConfig, Path.Combine(ProgramFolder, "PelteNor.exe.config"), true);
            // readlink -f follows the whole link chain, so the real mono binary is copied rather
            // than a link.
            File.Copy(Run("readlink", "-f /usr/bin/mono").Trim(), Path.Combine(ProgramFolder, "PelteNor"));
            Run("chmod", "+x " + Path.Combine(ProgramFolder, "PelteNor"));
        }

        /// <summary>
        /// The config as the build makes it (its last step's output): the one in bin/ is protected on the first start, for its user only.
        /// </summary>
        public static string BuiltConfig
        {
            // The newest matching config under obj/ wins. Last throws when none has been built.
            get { return new DirectoryInfo(Path.Combine(Repository, "PelteNor", "obj")).GetFiles("PelteNor.exe*.config", SearchOption.AllDirectories).OrderBy(f => f.LastWriteTimeUtc).Last().FullName; }
        }

        /// <summary>
        /// A port of this machine that nothing listens on.
        /// </summary>
        public static int FreePort()
        {
            // Port 0 makes the system pick an unused port, which is released before it is
            // returned.
            System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Points the program's UpdateVersionLink at this port of this machine.
        /// </summary>
        public void UseUpdatePort(int port)
        {
            string config = Path.Combine(ProgramFolder, "PelteNor.exe.config");
            File.WriteAllText(config, File.ReadAllText(config).Replace("http://127.0.0.1:8765/", "http://127.0.0.1:" + port + "/"));
        }

        public static string Run(string file, string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(start))
            {
                // Output is read to its end before WaitForExit, so a full pipe cannot block the
                // child process.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        /// <summary>
        /// Starts an instance; it is killed at the end of the test if still running.
        /// </summary>
        public Process Start()
        {
            ProcessStartInfo start = new ProcessStartInfo(Path.Combine(ProgramFolder, "PelteNor"), "PelteNor.exe")
            {
                WorkingDirectory = ProgramFolder,
                UseShellExecute = false
            };
            // HOME points the program's per-user files, and the folder dialog's Personal entry, at
            // Home.
            start.EnvironmentVariables["HOME"] = Home;
            start.EnvironmentVariables["IEXPLORE_LOG"] = BrowserLog;
            start.EnvironmentVariables["PELTENOR_INSTALLER_LOG"] = InstallerLog;
            // The stub iexplore is put first on PATH, so links are logged to BrowserLog instead of
            // opened.
            start.EnvironmentVariables["PATH"] = Path.Combine(Repository, "stubs", "iexplore") + ":" + Environment.GetEnvironmentVariable("PATH");
            start.EnvironmentVariables["FONTCONFIG_FILE"] = Path.Combine(Repository, "PelteNor", "fonts.conf");
            Process process = Process.Start(start);
            processes.Add(process);
            return process;
        }

        public static List<XWindow> Windows()
        {
            List<XWindow> windows = new List<XWindow>();
            // A line such as 0x1a00003 "OK": ()  75x23+10+5  +310+402 gives Id 0x1a00003, Width
            // 75, Height 23, X 310, Y 402. The absolute position comes after the relative one.
            // Windows without a quoted name never match.
            foreach (Match match in Regex.Matches(Run("xwininfo", "-root -tree"), "(0x[0-9a-f]+) \"(.*)\": \\(.*\\)\\s+(\\d+)x(\\d+)\\+-?\\d+\\+-?\\d+\\s+\\+(-?\\d+)\\+(-?\\d+)"))
            {
                windows.Add(new XWindow
                {
                    Id = match.Groups[1].Value, Name = match.Groups[2].Value,
                    Width = int.Parse(match.Groups[3].Value), Height = int.Parse(match.Groups[4].Value),
                    X = int.Parse(match.Groups[5].Value), Y = int.Parse(match.Groups[6].Value)
                });
            }
            return windows;
        }

        public static bool Until(Func<bool> condition, int milliseconds = 30000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // The condition is checked at least once, even with 0 ms, and then again every 200 ms.
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                    return false;
                Thread.Sleep(200);
            }
            return true;
        }

        /// <summary>
        /// The first window with this name, once it shows.
        /// </summary>
        public static XWindow WaitFor(string name, int milliseconds = 30000)
        {
            XWindow found = null;
            // On timeout the exception lists every window name shown, to tell what came up
            // instead.
            if (!Until(() => (found = Windows().FirstOrDefault(w => w.Name == name)) != null, milliseconds))
                throw new TimeoutException("No window \"" + name + "\" among: " + string.Join(" | ", Windows().Select(w => w.Name)));
            return found;
        }

        /// <summary>
        /// Starts an instance and waits until its main window takes input.
        /// </summary>
        public Process StartMain()
        {
            Process process = Start();
            WaitFor("Form1");
            // Form1 shows before it takes input, so the program is given 2 s more.
            Thread.Sleep(2000);
            return process;
        }

        /// <summary>
        /// The window with this name inside the dialog.
        /// </summary>
        public static XWindow In(XWindow dialog, string name)
        {
            XWindow found = null;
            // A window counts as inside the dialog when its top-left corner lies within the
            // dialog's bounds. The result is null after 30 s without a match, since Until's result
            // is not checked.
            Until(() => (found = Windows().FirstOrDefault(w => w.Name == name && w.X >= dialog.X && w.Y >= dialog.Y &&
                w.X < dialog.X + dialog.Width && w.Y < dialog.Y + dialog.Height)) != null);
            return found;
        }

        public static bool Shows(string name)
        {
            return Windows().Any(w => w.Name == name);
        }

        public static void Click(int x, int y)
        {
            Run("xdotool", "mousemove " + x + " " + y + " click 1");
            // Gives the program time to react before the next action.
            Thread.Sleep(700);
        }

        /// <summary>
        /// Clicks at a point of the main window's client area (below the 24-pixel menu strip: panel coordinates + 24).
        /// </summary>
        public static void ClickMain(int x, int y)
        {
            // Form1 is looked up on every click, so a moved window is still hit at the right
            // point.
            XWindow main = WaitFor("Form1");
            Click(main.X + x, main.Y + y);
        }

        public static void ClickCentre(XWindow window)
        {
            Click(window.X + window.Width / 2, window.Y + window.Height / 2);
        }

        public static void Type(string text)
        {
            // The text goes inside double quotes, so it must not hold a double quote itself.
            Run("xdotool", "type --delay 30 \"" + text + "\"");
        }

        public static void Key(string key)
        {
            Run("xdotool", "key " + key);
            Thread.Sleep(300);
        }

        #region Closing a window as a window manager does

        /// <summary>
        /// The field order and sizes follow Xlib's XClientMessageEvent on 64-bit, with the five
        /// longs of data as IntPtr.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct XClientMessageEvent
        {
            public int type;
            public IntPtr serial;
            public int send_event;
            public IntPtr display;
            public IntPtr window;
            public IntPtr message_type;
            public int format;
            public IntPtr l0, l1, l2, l3, l4;
        }

        [DllImport("libX11.so.6")] private static extern IntPtr XOpenDisplay(string name);
        [DllImport("libX11.so.6")] private static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
        [DllImport("libX11.so.6")] private static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, ref XClientMessageEvent e);
        [DllImport("libX11.so.6")] private static extern int XCloseDisplay(IntPtr display);

        /// <summary>
        /// Sends the window the WM_DELETE_WINDOW message that a window manager's close button sends.
        /// </summary>
        public static void Close(XWindow window)
        {
            IntPtr display = XOpenDisplay(null);
            XClientMessageEvent message = new XClientMessageEvent
            {
                type = 33, send_event = 1, display = display, format = 32,
                window = (IntPtr)Convert.ToInt64(window.Id, 16),
                message_type = XInternAtom(display, "WM_PROTOCOLS", false),
                l0 = XInternAtom(display, "WM_DELETE_WINDOW", false)
            };
            // An empty event mask with no propagation delivers the event to the client that
            // created the window.
            XSendEvent(display, message.window, false, IntPtr.Zero, ref message);
            XCloseDisplay(display);
            Thread.Sleep(300);
        }

        #endregion

        public void Dispose()
        {
            // Any instance still running is killed and waited for, so its files are released
            // before Root is deleted.
            foreach (Process process in processes)
            {
                if (!process.HasExited)
                    process.Kill();
                process.WaitForExit();
            }
            // Lets the windows vanish so the next test's WaitFor("Form1") cannot find this
            // instance's window.
            Until(() => !Shows("Form1"), 5000);
            Directory.Delete(Root, true);
        }
    }
}
