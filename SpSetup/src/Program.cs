/*
 * Deletes a cached plugin list from the user's roaming application data folder when run with the
 * -DELETEPLUGINCACHE switch, and shows a message box if the file is still there afterwards.
 */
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
                // The match is exact and case-sensitive, so any other first argument, or none,
                // exits without doing anything.
                if (args[0].Equals("-DELETEPLUGINCACHE"))
                {
                    String appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

                    // The path is built by joining strings with backslashes.
                    String cacheFile = appData + "\\Travelport\\Smartpoint\\CachedPlugins.xml";

                    if (File.Exists(cacheFile))
                    {
                        // A file held open by Smartpoint can't be deleted: it still exists then, so
                        // check again and tell the user.
                        try
                        {
                            File.Delete(cacheFile);
                        }
                        catch (IOException) { }
                        if (File.Exists(cacheFile))
                        {
                            MessageBox.Show("Can not delete file \r\n" + cacheFile);
                        }
                    }
                }
            }
        }
    }
}
