/*
 * Opens SettingsForm modally and does its reads and edits in a Shown handler, because ShowDialog
 * blocks until the dialog closes. The finally clicks OK or Cancel, so the dialog closes even when
 * a Find throws. Values read inside the handler are asserted only after ShowDialog returns.
 */
using System.Windows.Forms;
using Xunit;

namespace WFVIEW_FOOTPEDAL.Tests
{
    public class SettingsFormTests
    {
        /// <summary>
        /// Searches child controls recursively and takes the first match; a wrong name throws
        /// rather than returning null.
        /// </summary>
        private static T Find<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        [Fact]
        public void DialogShowsConfigAndOkReturnsTheEdits()
        {
            // Only a few fields are set; the rest keep AppConfig defaults, such as port 4533 for
            // the second radio.
            var cfg = new AppConfig { ComPort = "/dev/ttyUSB0", RigctlLineEnding = "\n", PollMs = 25 };
            string shown = "";

            using (var dlg = new SettingsForm(cfg))
            {
                var ok = Find<Button>(dlg, "btnOk");
                dlg.Shown += (s, e) =>
                {
                    try
                    {
                        // Captures the displayed values to check after the dialog closes.
                        shown = string.Join("|", Find<TextBox>(dlg, "tbComPort").Text, Find<NumericUpDown>(dlg, "nudPollMs").Value,
                            Find<NumericUpDown>(dlg, "nudPort2").Value, Find<ComboBox>(dlg, "cmbPedal2").SelectedIndex,
                            Find<ComboBox>(dlg, "cmbLineEnding").SelectedIndex);
                        Find<TextBox>(dlg, "tbHost2").Text = "localhost";
                        Find<NumericUpDown>(dlg, "nudPort2").Value = 4600;
                        // Swaps the pedals: radio 1 to "2 - Black", radio 2 to "1 - Red".
                        Find<ComboBox>(dlg, "cmbPedal1").SelectedIndex = 1;
                        Find<ComboBox>(dlg, "cmbPedal2").SelectedIndex = 0;
                        // Index 3 is the "\r\n" item of cmbLineEnding.
                        Find<ComboBox>(dlg, "cmbLineEnding").SelectedIndex = 3;
                    }
                    finally { ok.PerformClick(); }
                };

                // OK comes from btnOk's DialogResult, which closes the modal loop.
                Assert.Equal(DialogResult.OK, dlg.ShowDialog());
                // Saved and then reloaded below, so the edits are checked after validation too.
                ConfigService.Save(dlg.ResultConfig);
            }

            // Trace: port 4533 is the default, pedal index 1 is "2 - Black", and "\n" is
            // line-ending index 1.
            Assert.Equal("/dev/ttyUSB0|25|4533|1|1", shown);
            // Even after OK the passed config is untouched; the edits exist only in ResultConfig.
            Assert.Equal(4533, cfg.Endpoints[1].Port);

            var saved = ConfigService.LoadOrDefault();
            Assert.Equal("localhost", saved.Endpoints[1].Host);
            Assert.Equal(4600, saved.Endpoints[1].Port);
            // The swapped pedals no longer clash, so validation keeps them as 2 and 1.
            Assert.Equal(new[] { 2, 1 }, new[] { saved.Endpoints[0].AssignedPedal, saved.Endpoints[1].AssignedPedal });
            Assert.Equal("\r\n", saved.RigctlLineEnding);
        }

        [Fact]
        public void CancelLeavesThePassedConfigUnchanged()
        {
            var cfg = new AppConfig();

            using (var dlg = new SettingsForm(cfg))
            {
                var cancel = Find<Button>(dlg, "btnCancel");
                dlg.Shown += (s, e) =>
                {
                    try { Find<NumericUpDown>(dlg, "nudPort2").Value = 5000; }
                    finally { cancel.PerformClick(); }
                };

                Assert.Equal(DialogResult.Cancel, dlg.ShowDialog());
            }

            // After Cancel the port set to 5000 in the handler has not reached the passed config.
            Assert.Equal(4533, cfg.Endpoints[1].Port);
        }
    }
}
