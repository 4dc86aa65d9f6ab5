using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace Tellebex.Utility
{
  /// <summary>
  /// Finds, closes and starts Travelport Smartpoint, the desktop program that hosts the button bar.
  /// </summary>
  public static class SmartpointHelper
  {
    const string ProcessName = "Travelport.Smartpoint.App";

    public static bool IsSmartpointRunning()
    {
      return Process.GetProcessesByName(ProcessName).Length > 0;
    }

    /// <summary>
    /// Kills every Smartpoint process and waits until it is gone, so its files can be replaced.
    /// </summary>
    public static void KillSmartpoint()
    {
      foreach (Process p in Process.GetProcessesByName(ProcessName))
      {
        p.Kill();
        p.WaitForExit();
      }
    }

    /// <summary>
    /// Starts Smartpoint from the folder that its installer records (in the 32-bit view of the
    /// registry, Wow6432Node on 64-bit Windows).
    /// </summary>
    public static void StartSmartpoint()
    {
      using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(@"SOFTWARE\Travelport\Smartpoint"))
      {
        Process.Start(Path.Combine((string)key.GetValue("SmartpointDIR"), ProcessName + ".exe"));
      }
    }
  }
}
