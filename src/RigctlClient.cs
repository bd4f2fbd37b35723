/*
 * Keeps one TCP link to a rigctl-style endpoint and sends it a push-to-talk command whenever the
 * wanted state changes. Callers set the wanted state from any thread through SetDesiredPtt. A
 * background loop started by Start checks it every 15 ms, reconnects with a growing delay, and
 * sends again after each reconnect. The socket and stream are shared under one lock by the loop,
 * Stop and the liveness check, and each state change or send raises StatusChanged.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace WFVIEW_FOOTPEDAL
{
    public sealed class RigctlClient : IDisposable
    {
        public EndpointConfig Config { get; private set; }
        public EndpointState State { get; private set; } = EndpointState.Disconnected;
        public string LastError { get; private set; } = "";
        public string LastReply { get; private set; } = "";
        public event Action<RigctlClient>? StatusChanged;

        private readonly object _lock = new();
        private TcpClient? _tcp;
        private NetworkStream? _stream;
        private CancellationTokenSource? _cts;

        private Task? _worker;
        private readonly AppConfig _appCfg;

        // Desired uses versioning (so we don't break on bool==bool)
        private volatile bool _desiredPtt = false;
        /// <summary>
        /// Bumped only when the wanted value flips, so the loop can tell a change apart even when
        /// the value ends up where it started.
        /// </summary>
        private long _desiredVersion = 0;

        /// <summary>
        /// Versions start at 0 and only grow, so -1 never matches one and forces a send on the
        /// first pass after connecting.
        /// </summary>
        private long _sentVersion = -1;
        private bool? _lastSentPtt = null;

        public RigctlClient(AppConfig appCfg, EndpointConfig epCfg)
        {
            _appCfg = appCfg;
            Config = epCfg;
            if (!epCfg.Enabled) State = EndpointState.Disabled;
        }

        private string EOL => _appCfg.RigctlLineEnding ?? "\n";

        /// <summary>
        /// With the default line ending, true gives "T 1\n".
        /// </summary>
        private string CmdPTT(bool on) => $"T {(on ? 1 : 0)}{EOL}";

        public void ApplyConfig(EndpointConfig cfg) => Config = cfg;

        public void Start()
        {
            // Stops any earlier worker first, so calling Start twice does not leave two loops
            // writing to the endpoint.
            Stop();

            if (!Config.Enabled)
            {
                SetState(EndpointState.Disabled, "");
                return;
            }

            _cts = new CancellationTokenSource();
            var token = _cts.Token;
            _worker = Task.Run(() => WorkerLoop(token));
        }

        public void Stop()
        {
            CancellationTokenSource? cts;
            Task? worker;

            lock (_lock)
            {
                cts = _cts;
                worker = _worker;
                _cts = null;
                _worker = null;
            }

            try { cts?.Cancel(); } catch { }
            // Waits at most 750 ms for the loop, then closes the socket anyway. A cancelled
            // Task.Delay faults the wait, which is swallowed here.
            try { worker?.Wait(750); } catch { }

            CloseSocket();
            SetState(Config.Enabled ? EndpointState.Disconnected : EndpointState.Disabled, "");
        }

        public void Dispose() => Stop();

        public void SetDesiredPtt(bool on)
        {
            // Setting the same value again neither bumps the version nor causes a resend.
            if (_desiredPtt == on) return;
            _desiredPtt = on;
            Interlocked.Increment(ref _desiredVersion);
        }

        private async Task WorkerLoop(CancellationToken ct)
        {
            int backoffMs = 500;

            while (!ct.IsCancellationRequested)
            {
                if (!Config.Enabled)
                {
                    SetState(EndpointState.Disabled, "");
                    await Task.Delay(500, ct);
                    continue;
                }

                if (!IsSocketAlive())
                {
                    // IMPORTANT: force re-send after reconnect
                    _lastSentPtt = null;
                    _sentVersion = -1;

                    SetState(EndpointState.Connecting, "");

                    TcpClient? tcp = null;
                    try
                    {
                        tcp = new TcpClient();
                        await tcp.ConnectAsync(Config.Host, Config.Port, ct);
                        tcp.NoDelay = true;

                        var stream = tcp.GetStream();
                        lock (_lock)
                        {
                            _tcp = tcp;
                            _stream = stream;
                        }

                        SetState(EndpointState.Connected, "");
                        backoffMs = 500;
                    }
                    catch (Exception ex)
                    {
                        LastError = ex.Message;
                        SetState(EndpointState.Retrying, LastError);
                        tcp?.Close();
                        CloseSocket();
                        await Task.Delay(backoffMs, ct);
                        // The delay doubles after each failed connect: 500, 1000, 2000, 4000, then
                        // stays at 8000 ms. It resets to 500 ms only after a connect succeeds.
                        backoffMs = Math.Min(8000, backoffMs * 2);
                        continue;
                    }
                }

                // Send only on desired change OR after reconnect
                try
                {
                    bool want = _desiredPtt;
                    long ver = Interlocked.Read(ref _desiredVersion);

                    // Either test can trigger a send. For example, true then false between two
                    // polls leaves want equal to the last value sent, but the version moved by 2,
                    // so false is sent again.
                    if (_lastSentPtt != want || ver != _sentVersion)
                    {
                        await SendAsync(CmdPTT(want), ct);
                        _lastSentPtt = want;
                        _sentVersion = ver;
                    }
                }
                catch (Exception ex)
                {
                    // No delay here; the closed socket makes the next pass reconnect at once.
                    SetState(EndpointState.Retrying, ex.Message);
                    CloseSocket();
                    // next loop iteration will reconnect; we'll re-send after reconnect
                    continue;
                }

                await Task.Delay(15, ct);
            }
        }

        private async Task SendAsync(string cmd, CancellationToken ct)
        {
            NetworkStream? s;
            // Takes the stream under the lock but writes outside it, so a concurrent CloseSocket
            // makes the write fail into the caller's catch.
            lock (_lock) s = _stream;
            if (s == null) throw new InvalidOperationException("No stream");

            byte[] b = Encoding.ASCII.GetBytes(cmd);
            // Records the outgoing command with CR and LF escaped plus its bytes. For "T 1\n" this
            // gives HEX=54-20-31-0A.
            LastReply = $"TX: \"{cmd.Replace("\r", "\\r").Replace("\n", "\\n")}\" HEX={BitConverter.ToString(b)}";
            StatusChanged?.Invoke(this);

            await s.WriteAsync(b, 0, b.Length, ct);
            await s.FlushAsync(ct);
        }

        private bool IsSocketAlive()
        {
            lock (_lock)
            {
                if (_tcp == null || _stream == null) return false;
                try
                {
                    // drop unread replies ("RPRT 0"), else Available hides a closed link
                    if (_tcp.Client.Available > 0) _tcp.Client.Receive(new byte[_tcp.Client.Available]);
                    // A socket reported readable with no bytes waiting means the peer closed the
                    // link.
                    if (_tcp.Client.Poll(0, SelectMode.SelectRead) && _tcp.Client.Available == 0)
                        return false;
                    return _tcp.Connected;
                }
                catch { return false; }
            }
        }

        /// <summary>
        /// Clearing both fields makes IsSocketAlive return false, which sends the loop into a
        /// reconnect.
        /// </summary>
        private void CloseSocket()
        {
            lock (_lock)
            {
                try { _stream?.Dispose(); } catch { }
                try { _tcp?.Close(); } catch { }
                _stream = null;
                _tcp = null;
            }
        }

        private void SetState(EndpointState st, string err)
        {
            State = st;
            LastError = err;
            StatusChanged?.Invoke(this);
        }
    }
}
