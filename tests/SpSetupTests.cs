/*
 * Runs the setup program's entry point twice against a planted plugin cache file, and checks that
 * only the upper-case switch deletes it.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace Tests
{
    public class SpSetupTests
    {
        [Fact]
        public void DeletesThePluginCacheOnlyWithItsSwitch()
        {
            // On Unix, .NET resolves ApplicationData from XDG_CONFIG_HOME, so a random temp folder
            // keeps the test away from the real user's settings.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            string cache = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Travelport", "Smartpoint", "CachedPlugins.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(cache));
            File.WriteAllText(cache, "<Plugins/>");
            MethodInfo main = Assembly.Load("SpSetup").EntryPoint;

            main.Invoke(null, new object[] { new[] { "-deleteplugincache" } });
            Assert.True(File.Exists(cache));

            main.Invoke(null, new object[] { new[] { "-DELETEPLUGINCACHE" } });
            Assert.False(File.Exists(cache));
        }
    }
}
