/*
 * Edits an AppConfig in a dialog: the constructor copies the given config into the controls, and
 * the OK click builds a new AppConfig from them into ResultConfig without writing to the config
 * passed in. ShowEndpoint and ReadEndpoint map one endpoint to and from its five controls, and are
 * used for exactly two endpoints. ResultConfig holds null until OK is clicked.
 */
using System;
using System.Windows.Forms;

namespace WFVIEW_FOOTPEDAL
{
    public partial class SettingsForm : Form
    {
        // Choices of cmbLineEnding, in its item order
        private static readonly string[] LineEndings = { "", "\n", "\r", "\r\n" };

        /// <summary>
        /// Kept only to supply the old line ending when no list item is selected at OK.
        /// </summary>
        private readonly AppConfig _cfg;

        public AppConfig ResultConfig { get; private set; } = null!;

        public SettingsForm(AppConfig cfg)
        {
            InitializeComponent();
            _cfg = cfg;

            tbComPort.Text = cfg.ComPort;
            chkRtsEnable.Checked = cfg.RtsEnable;
            chkDtrEnable.Checked = cfg.DtrEnable;
            nudPollMs.Value = cfg.PollMs;
            nudDebounceMs.Value = cfg.PedalDebounceMs;
            // IndexOf gives -1 for a line ending outside the four choices, which leaves the list
            // unselected.
            cmbLineEnding.SelectedIndex = Array.IndexOf(LineEndings, cfg.RigctlLineEnding);

            // Reads indices 0 and 1, so the config must hold at least two endpoints.
            ShowEndpoint(cfg.Endpoints[0], tbName1, chkEnabled1, tbHost1, nudPort1, cmbPedal1);
            ShowEndpoint(cfg.Endpoints[1], tbName2, chkEnabled2, tbHost2, nudPort2, cmbPedal2);

            btnOk.Click += btnOk_Click;
        }

        private static void ShowEndpoint(EndpointConfig ep, TextBox name, CheckBox enabled, TextBox host, NumericUpDown port, ComboBox pedal)
        {
            name.Text = ep.Name;
            enabled.Checked = ep.Enabled;
            host.Text = ep.Host;
            port.Value = ep.Port;
            // Pedals count from 1 and list items from 0, so pedal 2 selects item 1, and
            // ReadEndpoint adds the 1 back.
            pedal.SelectedIndex = ep.AssignedPedal - 1;
        }

        private static EndpointConfig ReadEndpoint(TextBox name, CheckBox enabled, TextBox host, NumericUpDown port, ComboBox pedal) => new EndpointConfig
        {
            Name = name.Text,
            Enabled = enabled.Checked,
            Host = host.Text,
            Port = (int)port.Value,
            AssignedPedal = pedal.SelectedIndex + 1
        };

        private void btnOk_Click(object? sender, EventArgs e)
        {
            ResultConfig = new AppConfig
            {
                ComPort = tbComPort.Text,
                RtsEnable = chkRtsEnable.Checked,
                DtrEnable = chkDtrEnable.Checked,
                PollMs = (int)nudPollMs.Value,
                PedalDebounceMs = (int)nudDebounceMs.Value,
                RigctlLineEnding = cmbLineEnding.SelectedIndex >= 0 ? LineEndings[cmbLineEnding.SelectedIndex] : _cfg.RigctlLineEnding,
                Endpoints = new[]
                {
                    ReadEndpoint(tbName1, chkEnabled1, tbHost1, nudPort1, cmbPedal1),
                    ReadEndpoint(tbName2, chkEnabled2, tbHost2, nudPort2, cmbPedal2)
                }
            };
        }
    }
}
