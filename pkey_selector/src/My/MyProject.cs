using Microsoft.VisualBasic.ApplicationServices;
using Microsoft.VisualBasic.Devices;

namespace pkey_selector.My
{
    // What Visual Basic's compiler generates for the My namespace of a Windows Forms application,
    // with only the members that this program uses.
    internal static class MyProject
    {
        internal static Computer Computer { get; } = new Computer();

        internal static MyApplication Application { get; } = new MyApplication();
    }

    internal class MyApplication : WindowsFormsApplicationBase
    {
        [global::System.STAThread]
        internal static void Main(string[] args)
        {
            MyProject.Application.Run(args);
        }

        protected override void OnCreateMainForm()
        {
            MainForm = new Form1();
        }
    }

    internal static class MySettingsProperty
    {
        internal static MySettings Settings
        {
            get { return MySettings.Default; }
        }
    }
}
