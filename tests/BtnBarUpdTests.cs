/*
 * Runs the FmUpdate window end to end against a local static web server. Each test writes the
 * files to serve into a temporary web folder and runs the form's message loop until the window
 * closes. It then checks the files in the application folder and whether the program that
 * SmartpointHelper starts is running. The constructor records that program's folder under the key
 * and value that StartSmartpoint reads. Dispose kills the server and that program and removes what
 * the updater may have written, so each test starts without those files.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using BtnBarUpd;
using Microsoft.Win32;
using Tellebex.Utility;
using Xunit;

namespace Tests
{
    public class BtnBarUpdTests : IDisposable
    {
        /// <summary>
        /// The updater is expected to write into the folder of the assembly that holds FmUpdate, so
        /// every check and cleanup uses this path.
        /// </summary>
        static readonly string AppPath = Path.GetDirectoryName(typeof(FmUpdate).Assembly.Location);
        readonly string web = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        Process server;
        string log;
        bool closeEnabled;

        public BtnBarUpdTests()
        {
            // The stand-in for Smartpoint, built by the test command, is where the installer would record it.
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Travelport\Smartpoint", "SmartpointDIR", Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/smartpoint")));
            // Images must exist both for the local image a test writes and for the recursive
            // delete in Dispose, which throws on a missing folder.
            Directory.CreateDirectory(Path.Combine(AppPath, "Images"));
        }

        public void Dispose()
        {
            if (server != null) server.Kill();
            SmartpointHelper.KillSmartpoint();
            // File.Delete does nothing for a missing file, so cleanup also works after a test in
            // which no download succeeded.
            File.Delete(Path.Combine(AppPath, "ButtonBar.dll"));
            File.Delete(Path.Combine(AppPath, "ButtonBar.xml"));
            Directory.Delete(Path.Combine(AppPath, "Images"), true);
        }

        static int FreePort()
        {
            // Port 0 lets the system pick a free port. The listener is stopped at once so the web
            // server can bind it, or, in the failure test, so that nothing answers on it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Serves the web folder on 127.0.0.1 with a plain static web server.</summary>
        string Serve()
        {
            int port = FreePort();
            server = Process.Start(new ProcessStartInfo("python3", "-m http.server " + port + " --bind 127.0.0.1 --directory " + web) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            // Polls up to 100 times at 100 ms, about ten seconds, until the server accepts a
            // connection. The URL is returned after that even if it never did.
            for (int i = 0; i < 100; i++)
            {
                try { new TcpClient("127.0.0.1", port).Close(); break; }
                catch (SocketException) { System.Threading.Thread.Sleep(100); }
            }
            return "http://127.0.0.1:" + port;
        }

        /// <summary>Runs the updater as Program.Main does, with url in place of its command line argument.</summary>
        void Run(string url)
        {
            FmUpdate form = new FmUpdate();
            // The private updateURL field is set once the window is shown, with a trailing slash.
            // The failure test relies on this slash, expecting url + "/ButtonBar.dll" in the log.
            form.Shown += (s, e) => typeof(FmUpdate).GetField("updateURL", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, url + "/");
            // Log text and the Close button's state are read while closing, because
            // Application.Run disposes the form when it closes.
            form.FormClosing += (s, e) =>
            {
                log = form.Controls["mmLog"].Text;
                closeEnabled = form.Controls["btnClose"].Enabled;
            };
            // The updater's message boxes are answered with their default button so the loop never
            // waits for a user, and the same timer ends a run that stopped on a failure.
            using (Timer answer = Dialogs.AnswerMessageBoxes())
            {
                // A failed update leaves the window open with Close enabled, for the user to press.
                answer.Tick += (s, e) => { if (form.Controls["btnClose"].Enabled && form.Visible) form.Close(); };
                Application.Run(form);
            }
        }

        static void Write(string path, string text, DateTime time)
        {
            File.WriteAllText(path, text);
            File.SetLastWriteTime(path, time);
        }

        [Fact]
        public void DownloadsNewerFilesAndRestartsSmartpoint()
        {
            Directory.CreateDirectory(Path.Combine(web, "Images"));
            File.WriteAllText(Path.Combine(web, "ButtonBar.dll"), "new dll");
            File.WriteAllText(Path.Combine(web, "ButtonBar.xml"), @"<ButtonBar><Buttons><Button><Picture>Images\new.png</Picture></Button><Button><Picture>Images\old.png</Picture></Button></Buttons></ButtonBar>");
            File.WriteAllText(Path.Combine(web, "Images", "new.png"), "new image");
            File.WriteAllText(Path.Combine(web, "Images", "old.png"), "served image");
            // The local dll is dated far in the past, older than the served copy, so the test
            // expects it to be replaced.
            Write(Path.Combine(AppPath, "ButtonBar.dll"), "old dll", new DateTime(2000, 1, 1));
            // This local image is dated a day ahead, newer than the served old.png, so the test
            // expects it to be kept while new.png, which is absent locally, is downloaded.
            Write(Path.Combine(AppPath, "Images", "old.png"), "local image", DateTime.Now.AddDays(1));
            SmartpointHelper.StartSmartpoint();

            Run(Serve());

            Assert.Equal("new dll", File.ReadAllText(Path.Combine(AppPath, "ButtonBar.dll")));
            Assert.Contains("<Button>", File.ReadAllText(Path.Combine(AppPath, "ButtonBar.xml")));
            Assert.Equal("new image", File.ReadAllText(Path.Combine(AppPath, "Images", "new.png")));
            Assert.Equal("local image", File.ReadAllText(Path.Combine(AppPath, "Images", "old.png")));
            // Close stays disabled on success, so the window closed by itself and not through the
            // timer in Run.
            Assert.False(closeEnabled);
            Assert.True(SmartpointHelper.IsSmartpointRunning());
        }

        [Fact]
        public void StopsWithCloseEnabledWhenTheWebFolderIsNotThere()
        {
            // A free port with nothing listening makes the first download fail.
            string url = "http://127.0.0.1:" + FreePort();

            Run(url);

            // The failure is expected to name the full URL it tried in the log, and to leave no
            // dll behind.
            Assert.Contains(url + "/ButtonBar.dll", log);
            Assert.True(closeEnabled);
            Assert.False(File.Exists(Path.Combine(AppPath, "ButtonBar.dll")));
        }

        [Fact]
        public void SmartpointIsStartedFoundAndKilled()
        {
            // The start, kill and start sequence checks that KillSmartpoint waits for the process
            // to end, because IsSmartpointRunning is asked straight after it.
            SmartpointHelper.StartSmartpoint();
            Assert.True(SmartpointHelper.IsSmartpointRunning());
            SmartpointHelper.KillSmartpoint();
            Assert.False(SmartpointHelper.IsSmartpointRunning());
            SmartpointHelper.StartSmartpoint();
            Assert.True(SmartpointHelper.IsSmartpointRunning());
        }
    }
}
