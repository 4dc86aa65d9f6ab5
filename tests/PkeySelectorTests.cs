/*
 * Runs pkey_selector's entry point in process, from a temporary current folder that holds one file
 * per region, each containing its region name. A timer waits for Form1, sets the region buttons
 * and clicks Button1. The test then checks the default key file: it should hold the chosen
 * region's text, or not exist when no region is chosen. Dispose restores the original current
 * folder.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class PkeySelectorTests : IDisposable
    {
        readonly string oldFolder = Environment.CurrentDirectory;
        readonly string keyFile;

        public PkeySelectorTests()
        {
            // Under MONO_IOMAP=all the program's C:\fp paths are C:/fp/... below the current folder.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            Directory.CreateDirectory(@"C:/fp/setup/Pkey/pkeys");
            foreach (string region in new[] { "northern", "central", "southern" })
            {
                File.WriteAllText(@"C:/fp/setup/Pkey/pkeys/" + region + ".pkeys.xml", region);
            }
            // The path is resolved now, while the temporary folder is current.
            keyFile = Path.GetFullPath(@"C:/fp/datadir/pkeys/default.pkeys.xml");
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = oldFolder;
        }

        /// <summary>Starts the program; once its window is up, checks only the given region (none for null) and presses 確定.</summary>
        static void Run(string region)
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms["Form1"];
                if (form == null) return;
                // The timer is stopped before the form is touched, so the buttons are set and
                // clicked only once.
                timer.Stop();
                foreach (string name in new[] { "rbNorthern", "rbCentral", "rbSouthern" })
                {
                    ((RadioButton)form.Controls[name]).Checked = name == region;
                }
                ((Button)form.Controls["Button1"]).PerformClick();
            };
            timer.Start();
            // This runs MyApplication.Main, whose Run returns only when Form1 closes, so the test
            // checks the file after the program has finished.
            typeof(pkey_selector.Form1).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
        }

        [Fact]
        public void InstallsTheChosenRegionsKeyFile()
        {
            Run("rbCentral");
            Assert.Equal("central", File.ReadAllText(keyFile));
        }

        [Fact]
        public void InstallsNothingWithNoRegionChosen()
        {
            Run(null);
            Assert.False(File.Exists(keyFile));
        }
    }
}
