// Stand-in for System.Management (WMI), a Windows host service that Mono does not implement.
// It has only what Gallefen.Utils.GetPrinters calls and answers the query for Win32_Printer from
// this machine's printers (CUPS, through PrinterSettings.InstalledPrinters).
using System.Collections.Generic;
using System.Drawing.Printing;

namespace System.Management
{
    public class ManagementObjectSearcher : IDisposable
    {
        readonly string queryString;

        public ManagementObjectSearcher(string queryString)
        {
            this.queryString = queryString;
        }

        public ManagementObjectCollection Get()
        {
            if (!queryString.EndsWith(" FROM Win32_Printer", StringComparison.OrdinalIgnoreCase))
            {
                throw new NotSupportedException(queryString);
            }
            var printers = new ManagementObjectCollection();
            foreach (string name in PrinterSettings.InstalledPrinters)
            {
                var printer = new ManagementObject();
                printer.Properties["Name"] = new PropertyData { Value = name };
                printers.Add(printer);
            }
            return printers;
        }

        // Nothing is held between calls, so there is nothing to release.
        public void Dispose()
        {
        }
    }

    public class ManagementObjectCollection : List<ManagementObject>, IDisposable
    {
        public void Dispose()
        {
        }
    }

    public class ManagementObject
    {
        public Dictionary<string, PropertyData> Properties { get; } = new Dictionary<string, PropertyData>();
    }

    public class PropertyData
    {
        public object Value { get; set; }
    }
}
