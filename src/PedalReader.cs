/*
 * Polls the CD and CTS modem lines of a serial port on a timer as two pedal inputs, debounces each
 * and raises PedalChanged with index 1 or 2 and the stable line state. When no port is open, Tick
 * tries to open it, and after each failure it waits with a backoff that doubles from 250 ms up to
 * 5000 ms. Link changes go out through ConnectionChanged and failures through Faulted. The _inTick
 * flag keeps ticks from overlapping and lets Stop wait for a running tick, while _sync guards the
 * swap of _sp.
 */
using System;
using System.IO.Ports;
using System.Threading;

namespace WFVIEW_FOOTPEDAL
{
    public sealed class PedalReader : IDisposable
    {
        private readonly AppConfig _cfg;

        private SerialPort? _sp;
        private Timer? _timer;

        /// <summary>
        /// Pedal index 1 is the CD line and index 2 the CTS line. The bool is the debounced holding
        /// state of that line.
        /// </summary>
        public event Action<int, bool>? PedalChanged;
        public event Action<string>? Faulted;
        /// <summary>Called when logical link transitions (true = port open, false = lost / not ready).</summary>
        public event Action<bool, string>? ConnectionChanged;

        public string LastError { get; private set; } = "";
        public int PollErrorCount { get; private set; }
        public DateTime? LastPollErrorUtc { get; private set; }
        public bool IsConnected { get; private set; }

        private readonly object _sync = new();
        private int _inTick;
        /// <summary>
        /// True between a raised "connected" ConnectionChanged and its matching "disconnected"
        /// event, which keeps the two events paired.
        /// </summary>
        private bool _connectedNotified;

        /// <summary>
        /// Successive failures delay reconnects by 250, 500, 1000, 2000, 4000, then 5000 ms each
        /// time. Raising the connected event resets the delay to 250.
        /// </summary>
        private int _reconnectBackoffMs = 250;
        private long _nextReconnectMs;
        private const int MaxReconnectBackoffMs = 5000;

        private bool _stableP1, _stableP2;
        private bool _rawP1, _rawP2;
        private long _rawChangeMsP1, _rawChangeMsP2;

        /// <summary>
        /// A non-positive setting uses 40, and the result is clamped to 5..500. For example, 0
        /// gives 40, 2 gives 5 and 1000 gives 500.
        /// </summary>
        private int DebounceMs => Math.Clamp(_cfg.PedalDebounceMs > 0 ? _cfg.PedalDebounceMs : 40, 5, 500);

        public PedalReader(AppConfig cfg)
        {
            _cfg = cfg;
        }

        public void Start()
        {
            Stop();
            // The period is at least 2 ms, and a due time of 0 runs the first tick immediately.
            int period = Math.Max(2, _cfg.PollMs);
            _timer = new Timer(_ => Tick(), null, 0, period);
        }

        public void Stop()
        {
            try { _timer?.Dispose(); } catch { }
            _timer = null;
            // let a running tick finish, and start none until the port is torn down
            SpinWait.SpinUntil(() => Interlocked.CompareExchange(ref _inTick, 1, 0) == 0);

            TearDownPort();

            // Resetting this makes the next successful open raise a fresh connected event.
            _connectedNotified = false;
            PollErrorCount = 0;
            LastError = "";

            // Releases the flag taken by the spin above so ticks from a later Start can run.
            Interlocked.Exchange(ref _inTick, 0);
        }

        private void Tick()
        {
            // Exchange returns the previous value. A 1 means another tick or Stop holds the flag,
            // so this tick is skipped.
            if (Interlocked.Exchange(ref _inTick, 1) == 1) return;

            try
            {
                if (_timer is null) return; // stopped: a tick queued before Stop
                long now = Environment.TickCount64;
                var port = GetPortSnapshot();

                // The disconnected event fires only if connected had been announced. A closed port
                // is torn down, and a reopen is attempted once the backoff time has passed.
                if (port is null || !port.IsOpen)
                {
                    if (port is not null && _connectedNotified)
                    {
                        _connectedNotified = false;
                        IsConnected = false;
                        ConnectionChanged?.Invoke(false, $"Pedal device disconnected: port closed ({_cfg.ComPort})");
                    }
                    else
                        IsConnected = false;

                    if (port is not null)
                        TearDownPort();

                    if (now >= _nextReconnectMs)
                        TryOpenPort(now);

                    return;
                }

                // TryOpenPort only stores the port, so the connected event is raised on the first
                // tick that finds it open.
                if (!_connectedNotified)
                {
                    _connectedNotified = true;
                    _reconnectBackoffMs = 250;
                    ConnectionChanged?.Invoke(true, "Pedal device connected on " + _cfg.ComPort);
                }

                // A failed line read throws into the catch below, which tears the port down and
                // schedules a reconnect.
                bool rawP1 = port.CDHolding;
                bool rawP2 = port.CtsHolding;

                DebounceOne(1, rawP1, now, ref _rawP1, ref _rawChangeMsP1, ref _stableP1);
                DebounceOne(2, rawP2, now, ref _rawP2, ref _rawChangeMsP2, ref _stableP2);
            }
            catch (Exception ex)
            {
                PollErrorCount++;
                LastPollErrorUtc = DateTime.UtcNow;
                LastError = ex.Message;
                HandlePortFailure(ex);
            }
            finally
            {
                Interlocked.Exchange(ref _inTick, 0);
            }
        }

        private void TryOpenPort(long nowMs)
        {
            if (string.IsNullOrWhiteSpace(_cfg.ComPort))
                return;

            try
            {
                var p = new SerialPort(_cfg.ComPort, 9600)
                {
                    Handshake = Handshake.None,
                    RtsEnable = _cfg.RtsEnable,
                    DtrEnable = _cfg.DtrEnable,
                    ReadTimeout = 500,
                    WriteTimeout = 500
                };

                p.Open();

                lock (_sync)
                    _sp = p;

                // Seeding the raw and stable values with the current lines means no PedalChanged
                // fires for the state already present at open.
                _stableP1 = _rawP1 = p.CDHolding;
                _stableP2 = _rawP2 = p.CtsHolding;
                _rawChangeMsP1 = _rawChangeMsP2 = nowMs;

                IsConnected = true;
                LastError = "";
                PollErrorCount = 0;
                LastPollErrorUtc = null;

                // Zero lets the first reopen after a plain port close happen immediately.
                _nextReconnectMs = 0;
            }
            catch (Exception ex)
            {
                PollErrorCount++;
                LastPollErrorUtc = DateTime.UtcNow;
                LastError = ex.Message;

                // A failed open raises a disconnect only if connected had been announced, but
                // Faulted is raised on every failure.
                if (_connectedNotified)
                {
                    _connectedNotified = false;
                    ConnectionChanged?.Invoke(false, "Pedal device disconnected: " + ex.Message);
                }

                Faulted?.Invoke(ex.Message);

                _nextReconnectMs = nowMs + _reconnectBackoffMs;
                _reconnectBackoffMs = Math.Min(MaxReconnectBackoffMs, _reconnectBackoffMs * 2);
            }
        }

        private void HandlePortFailure(Exception ex)
        {
            IsConnected = false;
            TearDownPort();

            if (_connectedNotified)
            {
                _connectedNotified = false;
                ConnectionChanged?.Invoke(false, "Pedal device disconnected: " + ex.Message);
            }

            Faulted?.Invoke(ex.Message);

            long now = Environment.TickCount64;
            _nextReconnectMs = now + _reconnectBackoffMs;
            _reconnectBackoffMs = Math.Min(MaxReconnectBackoffMs, _reconnectBackoffMs * 2);
        }

        private SerialPort? GetPortSnapshot()
        {
            lock (_sync)
                return _sp;
        }

        /// <summary>
        /// The field is cleared under the lock so GetPortSnapshot returns null at once. Close and
        /// Dispose run outside the lock, and their errors are ignored.
        /// </summary>
        private void TearDownPort()
        {
            SerialPort? old;
            lock (_sync)
            {
                old = _sp;
                _sp = null;
                IsConnected = false;
            }

            try { if (old?.IsOpen == true) old.Close(); } catch { }
            try { old?.Dispose(); } catch { }
        }

        /// <summary>
        /// Any raw change restarts the timing, and the stable value flips only after the raw value
        /// stays the same for DebounceMs across later ticks. With DebounceMs 40 and 10 ms polls, a
        /// press seen at 100 fires PedalChanged at 140 unless a bounce in between restarts the
        /// count.
        /// </summary>
        private void DebounceOne(
            int pedalIndex,
            bool rawValue,
            long nowMs,
            ref bool lastRaw,
            ref long lastRawChangeMs,
            ref bool stable)
        {
            if (rawValue != lastRaw)
            {
                lastRaw = rawValue;
                lastRawChangeMs = nowMs;
                return;
            }

            if (stable != rawValue && (nowMs - lastRawChangeMs) >= DebounceMs)
            {
                stable = rawValue;
                PedalChanged?.Invoke(pedalIndex, stable);
            }
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
