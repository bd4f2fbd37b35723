/*
 * Runs the main window: it loads the config, builds a Coordinator from it and shows each radio's
 * TX/RX state, link health and the pedal status in labels. Every Coordinator event handler checks
 * IsDisposed and then moves its work onto the UI thread with BeginInvoke before touching labels or
 * the per-radio arrays. StartSystem disposes any previous Coordinator, wires the handlers, paints
 * the initial state and only then calls Start. Accepting the settings dialog saves the new config
 * and runs StartSystem again. Pressing Escape calls PanicRx.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using WFVIEW_FOOTPEDAL.Properties;

namespace WFVIEW_FOOTPEDAL
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Assigned in MainForm_Load before StartSystem runs, so later code that reads it sees a
        /// loaded config.
        /// </summary>
        private AppConfig _cfg = null!;
        private Coordinator? _coordinator;
        /// <summary>
        /// Holds the last non-blank error text for radio index 0 and 1. It is written only inside
        /// the ConnChanged handler on the UI thread and cleared when that radio reaches Connected.
        /// </summary>
        private readonly string[] _lastConnError = new string[2] { "", "" };
        /// <summary>
        /// Holds the last connection state reported for each radio. UpdateRadioDiagUi reads it
        /// instead of taking the state as a parameter.
        /// </summary>
        private readonly EndpointState[] _lastConnState = new EndpointState[2] { EndpointState.Disconnected, EndpointState.Disconnected };
        /// <summary>
        /// Limits the disconnect popup to one per outage. A "Pedal device connected" alert clears
        /// it again.
        /// </summary>
        private bool _pedalDisconnectedPopupShown;

        public MainForm()
        {
            InitializeComponent();

            this.Icon = Resources.app_ico;

            // KeyPreview lets the form see Escape even when a child control has focus.
            KeyPreview = true;
            KeyDown += MainForm_KeyDown;

            BtnToolConfig.Click += btnSettings_Click;
            FormClosing += MainForm_FormClosing;
            Load += MainForm_Load;
        }

        private void MainForm_KeyDown(object? sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Escape)
                return;

            // Exceptions from PanicRx are swallowed so the key handler never throws. Setting
            // Handled stops Escape from being processed further.
            try { _coordinator?.PanicRx("ESC"); } catch { }
            e.Handled = true;
        }

        private void MainForm_Load(object? sender, EventArgs e)
        {
            _cfg = ConfigService.LoadOrDefault();

            // A non-blank LastLoadError only produces a warning. Startup continues with whatever
            // config LoadOrDefault returned.
            if (!string.IsNullOrWhiteSpace(ConfigService.LastLoadError))
            {
                MessageBox.Show(
                    this,
                    "Config load failed (using defaults):\n\n" + ConfigService.LastLoadError,
                    "Config",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning
                );
            }

            StartSystem();
        }

        private void StartSystem()
        {
            // Disposes the current Coordinator before a new one is built, so a restart from the
            // settings dialog does not leave the old instance alive. Dispose errors are ignored.
            try { _coordinator?.Dispose(); } catch { }
            _coordinator = null;

            try
            {
                _coordinator = new Coordinator(_cfg);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Failed to build system.\n\n" + ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Handlers are attached before Start, so events raised once the system starts reach
            // the form.
            _coordinator.TxInhibitChanged += (inhibited, reason) =>
            {
                if (IsDisposed) return;
                // BeginInvoke queues the UI update on the form's thread without blocking whoever
                // raised the event. The IsDisposed check above avoids calling it on a closed form.
                BeginInvoke(new Action(() =>
                {
                    SetTxInhibitUi(inhibited, reason);
                    UpdateDiagnostics();
                }));
            };

            _coordinator.UserAlert += (msg) =>
            {
                if (IsDisposed) return;
                BeginInvoke(new Action(() =>
                {
                    UpdateDiagnostics();
                    // The match uses case-insensitive message prefixes, the same wording
                    // PedalReader puts in its ConnectionChanged messages. The popup is modal, but
                    // the diagnostics label was already refreshed before it appears.
                    if (msg.StartsWith("Pedal device disconnected", StringComparison.OrdinalIgnoreCase))
                    {
                        if (!_pedalDisconnectedPopupShown)
                        {
                            _pedalDisconnectedPopupShown = true;
                            MessageBox.Show(
                                this,
                                msg + "\n\nSystem forced to RX for safety.",
                                "Pedal disconnected",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error
                            );
                        }
                    }
                    else if (msg.StartsWith("Pedal device connected", StringComparison.OrdinalIgnoreCase))
                    {
                        _pedalDisconnectedPopupShown = false;
                    }
                }));
            };

            _coordinator.RadioTxChanged += (radioIdx, isTx) =>
            {
                if (IsDisposed) return;
                BeginInvoke(new Action(() =>
                {
                    SetRadioTxUi(radioIdx, isTx);
                    UpdateDiagnostics();
                }));
            };

            // Records the reported state and error per radio, then repaints that radio's
            // diagnostic label from the stored values.
            _coordinator.ConnChanged += (radioIdx, state, err) =>
            {
                if (IsDisposed) return;
                BeginInvoke(new Action(() =>
                {
                    _lastConnState[radioIdx] = state;
                    // A blank error keeps the previous one, so the cause stays visible while the
                    // link cycles. For example, Retrying with "actively refused" stores that text,
                    // a later Connecting with "" keeps it, and Connected clears it.
                    if (!string.IsNullOrWhiteSpace(err))
                        _lastConnError[radioIdx] = err;
                    if (state == EndpointState.Connected)
                        _lastConnError[radioIdx] = "";
                    SetConnUi(radioIdx, state, err);
                    UpdateRadioDiagUi(radioIdx);
                    UpdateDiagnostics();
                }));
            };

            // Starts both radios as RX and Disconnected. The SetTxInhibitUi call then repaints the
            // state labels as DISABLED, INHIBIT or RX depending on config and the current inhibit
            // state.
            SetRadioTxUi(0, false);
            SetRadioTxUi(1, false);

            SetConnUi(0, EndpointState.Disconnected, "");
            SetConnUi(1, EndpointState.Disconnected, "");
            SetTxInhibitUi(_coordinator.IsTxInhibited, _coordinator.TxInhibitReason);

            try
            {
                _coordinator.Start();
            }
            catch (Exception ex)
            {
                // If Start fails, the Coordinator is disposed and set to null, so
                // UpdateDiagnostics and the Escape handler treat the system as absent.
                try { _coordinator.Dispose(); } catch { }
                _coordinator = null;

                MessageBox.Show(this, "Failed to start system.\n\n" + ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void SetRadioTxUi(int radioIdx, bool isTx)
        {
            // While TX is inhibited, TX/RX reports are ignored so the INHIBIT text set by
            // SetTxInhibitUi stays on the label.
            if (_coordinator != null && _coordinator.IsTxInhibited)
                return;
            var lbl = radioIdx == 0 ? lblRadio1State : lblRadio2State;
            lbl.Text = isTx ? $"RADIO {radioIdx + 1}: TX" : $"RADIO {radioIdx + 1}: RX";
            lbl.BackColor = isTx ? Color.Red : Color.Green;
            lbl.ForeColor = Color.White;
        }

        private void SetConnUi(int radioIdx, EndpointState state, string err)
        {
            // Unnamed enum values fall back to their ToString text.
            var stateStr = state switch
            {
                EndpointState.Disabled => "Disabled",
                EndpointState.Disconnected => "Disconnected",
                EndpointState.Connecting => "Connecting...",
                EndpointState.Connected => "Connected",
                EndpointState.Retrying => "Retrying...",
                _ => state.ToString()
            };
            // Only Retrying gets a friendly reason appended. For example, Retrying with "operation
            // timed out" gives "Retrying... (Connection timed out)".
            if (state == EndpointState.Retrying)
            {
                var friendly = FriendlyConnError(err);
                if (!string.IsNullOrWhiteSpace(friendly))
                    stateStr = stateStr + " (" + friendly + ")";
            }
        }

        private void btnSettings_Click(object? sender, EventArgs e)
        {
            // The dialog starts from the current config, and ResultConfig is adopted only when it
            // returns OK.
            using var dlg = new SettingsForm(_cfg);

            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                _cfg = dlg.ResultConfig;

                try
                {
                    // A failed save is reported, but the new config is still applied by the
                    // StartSystem call below.
                    ConfigService.Save(_cfg);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, "Failed to save config.\n\n" + ex.Message, "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                StartSystem();
            }
        }

        private void MainForm_FormClosing(object? sender, FormClosingEventArgs e)
        {
            // Dispose errors are ignored so they cannot block the form from closing.
            try { _coordinator?.Dispose(); } catch { }
        }

        /// <summary>
        /// Updates only the pedal label. The radio diagnostic labels are refreshed by
        /// UpdateRadioDiagUi from the ConnChanged handler.
        /// </summary>
        private void UpdateDiagnostics()
        {
            if (_coordinator == null)
                return;

            if (!_coordinator.IsPedalConnected)
            {
                lblPedalDiag.Text = "DISCONNECTED";
                lblPedalDiag.ForeColor = Color.OrangeRed;
                return;
            }

            lblPedalDiag.Text = "OK";
            lblPedalDiag.ForeColor = Color.DarkGreen;
        }

        private void SetTxInhibitUi(bool inhibited, string reason)
        {
            lblTxInhibit.Visible = true;
            lblTxInhibit.Text = inhibited ? "TX INHIBITED" : "TX NORMAL";

            // Precedence is a disabled endpoint first, then inhibited, then RX. After the inhibit
            // lifts, a label shows RX until the next RadioTxChanged repaints it.
            void updateRadioState(int idx, Label lbl)
            {
                // An endpoint index beyond the configured array, or a null config, counts as
                // disabled.
                bool enabled = _cfg?.Endpoints != null &&
                               _cfg.Endpoints.Length > idx &&
                               _cfg.Endpoints[idx].Enabled;
                if (!enabled)
                {
                    lbl.Text = $"RADIO {idx + 1}: DISABLED";
                    lbl.BackColor = Color.Gray;
                    lbl.ForeColor = Color.White;
                    return;
                }
                if (inhibited)
                {
                    lbl.Text = $"RADIO {idx + 1}: INHIBIT";
                    lbl.BackColor = Color.DimGray;
                    lbl.ForeColor = Color.White;
                    return;
                }
                lbl.Text = $"RADIO {idx + 1}: RX";
                lbl.BackColor = Color.Green;
                lbl.ForeColor = Color.White;
            }

            updateRadioState(0, lblRadio1State);
            updateRadioState(1, lblRadio2State);
        }

        /// <summary>
        /// Matches lowercased substrings in a fixed order, and the first match wins. For example,
        /// "No connection could be made because the target machine actively refused it" gives
        /// "Connection refused", and unmatched text gives "Connection error". Blank input means no
        /// cause was recorded.
        /// </summary>
        private static string FriendlyConnError(string err)
        {
            if (string.IsNullOrWhiteSpace(err))
                return "Not connected";

            var e = err.ToLowerInvariant();
            if (e.Contains("actively refused") || e.Contains("connection refused"))
                return "Connection refused";
            if (e.Contains("timed out") || e.Contains("timeout"))
                return "Connection timed out";
            if (e.Contains("no such host") || e.Contains("name or service not known"))
                return "Host not found";
            if (e.Contains("unreachable"))
                return "Network unreachable";
            if (e.Contains("forcibly closed") || e.Contains("connection reset"))
                return "Connection closed";
            return "Connection error";
        }

        /// <summary>
        /// Checks in order: disabled endpoint, then Connected, then the stored error. A radio that
        /// never reported an error shows "Not connected".
        /// </summary>
        private void UpdateRadioDiagUi(int radioIdx)
        {
            var lbl = radioIdx == 0 ? lblRadio1Diag : lblRadio2Diag;
            var state = _lastConnState[radioIdx];
            bool enabled = _cfg?.Endpoints != null &&
                           _cfg.Endpoints.Length > radioIdx &&
                           _cfg.Endpoints[radioIdx].Enabled;

            if (!enabled)
            {
                lbl.Text = "Disabled";
                lbl.ForeColor = Color.Gray;
                return;
            }

            if (state == EndpointState.Connected)
            {
                lbl.Text = "OK";
                lbl.ForeColor = Color.DarkGreen;
                return;
            }

            lbl.Text = FriendlyConnError(_lastConnError[radioIdx]);
            lbl.ForeColor = Color.OrangeRed;
        }
    }
}
