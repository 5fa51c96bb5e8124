using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DesktopiCalendar.Tests
{
    // Every test class calls Init() first: the per-user folder (ApplicationData, which Mono takes from
    // XDG_CONFIG_HOME) becomes a fresh temp folder, once per test process. Find looks up a named form control.
    public static class TestEnvironment
    {
        static bool done;

        public static void Init()
        {
            if (done) return;
            string dir = Path.Combine(Path.GetTempPath(), "dical-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
            done = true;
        }

        public static T Find<T>(System.Windows.Forms.Control parent, string name) where T : System.Windows.Forms.Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }
    }
}
