using System;
using System.IO;
using System.Windows.Forms;

namespace SpSetup
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                // Only this exact, case-sensitive switch as the first argument does anything; any
                // other argument, or none, exits silently.
                if (args[0].Equals("-DELETEPLUGINCACHE"))
                {
                    String s = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

                    String path2 = s + "\\Travelport\\Smartpoint\\CachedPlugins.xml";

                    if (File.Exists(path2))
                    {
                        // A file held open by Smartpoint can't be deleted: it still exists then, so
                        // check again and tell the user.
                        try
                        {
                            File.Delete(path2);
                        }
                        catch (IOException) { }
                        if (File.Exists(path2))
                        {
                            System.Windows.Forms.MessageBox.Show("Can not delete file \r\n" + path2);
                        }
                    }
                }
            }
        }
    }
}
