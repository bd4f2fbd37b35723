using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace WFVIEW_FOOTPEDAL
{
    // net48 has no SDK-generated ApplicationConfiguration; this is its small equivalent.
    internal static class ApplicationConfiguration
    {
        public static void Initialize()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
        }
    }

    // net48 has no Environment.TickCount64: monotonic milliseconds from Stopwatch.
    internal static class EnvironmentExtensions
    {
        extension(Environment)
        {
            public static long TickCount64 => Stopwatch.GetTimestamp() / (Stopwatch.Frequency / 1000);
        }
    }
}
