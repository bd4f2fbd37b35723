/*
 * Entry point that applies Windows Forms startup settings and shows MainForm.
 */
using System;
using System.Windows.Forms;

namespace WFVIEW_FOOTPEDAL
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            ApplicationConfiguration.Initialize();
            // Blocks until MainForm closes; then Main returns and the process exits.
            Application.Run(new MainForm());
        }
    }
}
