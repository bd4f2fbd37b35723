/*
 * Routes foot-pedal presses to PTT on two rigctl clients so that only one pedal keys a radio at a
 * time. A pedal maps to the enabled endpoint assigned to it. The first press claims _activePedal
 * under _sync and sets that radio to TX and every other enabled radio to RX, and only the release
 * of that same pedal returns them all to RX. A pedal disconnect sets the inhibit flag and forces
 * RX, a reader fault forces RX without inhibiting, and a reconnect clears the inhibit. Start
 * forces RX before it starts the pedal reader.
 */
using System;

namespace WFVIEW_FOOTPEDAL
{
	public sealed class Coordinator : IDisposable
	{
		private readonly AppConfig _cfg;
		private readonly RigctlClient[] _clients; // index 0..1
		private readonly PedalReader _pedals;

		private readonly object _sync = new();
		private int _activePedal = 0; // 0=none, 1=pedal1, 2=pedal2

		// Watchdog / health signalling
		private bool _txInhibited = false;
		private string _txInhibitReason = "";

		public event Action<int, bool> RadioTxChanged;                // radioIndex, tx changed
		public event Action<int, EndpointState, string> ConnChanged;  // radioIndex, state, message
		public event Action<string> UserAlert;                        // human-readable alert (e.g. disconnect)
		public event Action<bool, string> TxInhibitChanged;           // on/off, reason

		public int PedalPollErrors => _pedals.PollErrorCount;
		public string PedalLastError => _pedals.LastError;

		public bool IsTxInhibited => _txInhibited;
		public string TxInhibitReason => _txInhibitReason;

		public bool IsPedalConnected => _pedals.IsConnected;

		public Coordinator(AppConfig cfg)
		{
			_cfg = cfg;

			// Guards the fixed indices 0 and 1 used below and in Validate-style pairing logic.
			if (_cfg.Endpoints == null || _cfg.Endpoints.Length != 2)
				throw new InvalidOperationException("This application requires exactly 2 endpoints (SO2R).");

			_clients = new[]
			{
				new RigctlClient(cfg, cfg.Endpoints[0]),
				new RigctlClient(cfg, cfg.Endpoints[1])
			};

			_clients[0].StatusChanged += c => ConnChanged?.Invoke(0, c.State, c.LastError);
			_clients[1].StatusChanged += c => ConnChanged?.Invoke(1, c.State, c.LastError);

			_pedals = new PedalReader(cfg);
			_pedals.PedalChanged += OnPedalChanged;
			// A fault only forces RX; it does not set the inhibit, so later presses are still
			// acted on.
			_pedals.Faulted += msg => PanicRx("Pedal reader fault: " + msg);
			_pedals.ConnectionChanged += (isConnected, message) =>
			{
				if (!isConnected)
				{
					// The inhibit is set before forcing RX so that OnPedalChanged rejects presses
					// from then on.
					SetTxInhibit(true, "Pedal disconnected");
					PanicRx("Pedal disconnected");
					UserAlert?.Invoke(message);
				}
				else
				{
					SetTxInhibit(false, "");
					UserAlert?.Invoke(message);
				}
			};
		}

		public void Start()
		{
			_clients[0].Start();
			_clients[1].Start();

			lock (_sync) { _activePedal = 0; }
			ForceAllRxOnce();

			_pedals.Start();
		}

		public void PanicRx(string reason = "panic")
		{
			lock (_sync) { _activePedal = 0; }
			ForceAllRxOnce();
		}

		private int? GetEndpointIndexForPedal(int pedal)
		{
			for (int i = 0; i < _clients.Length; i++)
			{
				var ep = _cfg.Endpoints[i];
				if (ep.Enabled && ep.AssignedPedal == pedal)
					return i;
			}
			return null;
		}

		private void OnPedalChanged(int pedal, bool pressed)
		{
			lock (_sync)
			{
				if (_txInhibited) return;
			}

			var target = GetEndpointIndexForPedal(pedal);
			// A pedal with no enabled endpoint assigned to it is ignored and does not claim
			// _activePedal.
			if (target == null) return;

			if (pressed)
			{
				lock (_sync)
				{
					// A second pedal pressed while one is held is ignored. Its release is ignored
					// too, since wasActive is false. Example: press 1, press 2, release 2 leaves
					// radio 1 on TX, and release 1 returns all to RX.
					if (_activePedal != 0) return;
					_activePedal = pedal;
				}

				for (int i = 0; i < _clients.Length; i++)
				{
					// Disabled endpoints are neither commanded nor reported.
					if (!_cfg.Endpoints[i].Enabled) continue;
					bool tx = (i == target.Value);
					_clients[i].SetDesiredPtt(tx);
					RadioTxChanged?.Invoke(i, tx);
				}
			}
			else
			{
				bool wasActive;
				lock (_sync)
				{
					wasActive = (_activePedal == pedal);
					if (wasActive) _activePedal = 0;
				}

				if (!wasActive) return;

				ForceAllRxOnce();
			}
		}

		private void ForceAllRxOnce()
		{
			for (int i = 0; i < _clients.Length; i++)
			{
				if (!_cfg.Endpoints[i].Enabled) continue;
				_clients[i].SetDesiredPtt(false);
				RadioTxChanged?.Invoke(i, false);
			}
		}

		public void Dispose()
		{
			// Each disposal has its own try, so one failure does not skip the rest.
			try { _pedals.Dispose(); } catch { }
			try { _clients[0].Dispose(); } catch { }
			try { _clients[1].Dispose(); } catch { }
		}

		private void SetTxInhibit(bool on, string reason)
		{
			bool changed;
			lock (_sync)
			{
				// The event fires when either the flag or the reason differs, so a repeated
				// disconnect with the same reason fires only once.
				changed = (_txInhibited != on) || (_txInhibitReason != reason);
				_txInhibited = on;
				_txInhibitReason = reason;
				// Clearing the claim means a pedal still held during an inhibit does not trigger
				// ForceAllRxOnce again when it is released.
				if (on) _activePedal = 0;
			}
			if (changed) TxInhibitChanged?.Invoke(on, reason);
		}
	}
}
