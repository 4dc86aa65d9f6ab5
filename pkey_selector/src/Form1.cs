/*
 * Lets the user pick one of three regions and installs that region's pkeys XML as the default
 * pkeys file, then exits; the confirm button copies the chosen file with overwrite, and if no
 * option is checked nothing is copied.
 */
using System;
using System.Windows.Forms;

namespace pkey_selector
{
    public partial class Form1
    {
        [System.Diagnostics.DebuggerNonUserCode()]
        public Form1()
        {
            Load += Form1_Load;
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            TopMost = true;
        }

        private void Button1_Click(object sender, EventArgs e)
        {
            if (rbNorthern.Checked == true)
            {
                // Overwrite is true, so an existing default file is replaced.
                My.MyProject.Computer.FileSystem.CopyFile(@"C:\fp\setup\Pkey\pkeys\northern.pkeys.xml", @"C:\fp\datadir\pkeys\default.pkeys.xml", true);
            }
            else if (rbCentral.Checked == true)
            {
                My.MyProject.Computer.FileSystem.CopyFile(@"C:\fp\setup\Pkey\pkeys\central.pkeys.xml", @"C:\fp\datadir\pkeys\default.pkeys.xml", true);
            }
            else if (rbSouthern.Checked == true)
            {
                My.MyProject.Computer.FileSystem.CopyFile(@"C:\fp\setup\Pkey\pkeys\southern.pkeys.xml", @"C:\fp\datadir\pkeys\default.pkeys.xml", true);
            }
            // Runs whether or not a copy happened.
            Application.Exit();
        }
    }
}
