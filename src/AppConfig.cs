/*
 * Holds the serial-port and per-radio settings, reads and writes them as config.json next to the
 * executable, and runs every loaded or saved instance through Validate. LoadOrDefault writes a
 * default file when none exists. On any exception while reading or parsing, it records the message
 * in LastLoadError and returns validated defaults instead of throwing. Save validates before
 * serializing, so the file on disk holds clamped values.
 */
using System;
using System.IO;
using System.Text.Json;

namespace WFVIEW_FOOTPEDAL
{
	public sealed class AppConfig
	{
		public bool RtsEnable { get; set; } = false;
		public bool DtrEnable { get; set; } = false;
		public string ComPort { get; set; } = "COM5";
		public int PollMs { get; set; } = 10;
		public string RigctlLineEnding { get; set; } = ""; // leave empty (default)
		public EndpointConfig[] Endpoints { get; set; } = new[]
		{
			new EndpointConfig { Name = "Radio 1", Enabled = true, Host = "127.0.0.1", Port = 4532, AssignedPedal = 1 },
			new EndpointConfig { Name = "Radio 2", Enabled = true, Host = "127.0.0.1", Port = 4533, AssignedPedal = 2 }
		};

		// Pedal debounce time in milliseconds (suppresses mechanical bounce)
		public int PedalDebounceMs { get; set; } = 40;
	}

	public sealed class EndpointConfig
	{
		public string Name { get; set; } = "Radio";
		public bool Enabled { get; set; } = true;
		public string Host { get; set; } = "127.0.0.1";
		public int Port { get; set; } = 4532;

		// Which foot pedal controls THIS radio for TX enable.
		// 1 = Red (Pedal 1), 2 = Black (Pedal 2)
		public int AssignedPedal { get; set; } = 1;
	}

	public static class ConfigService
	{
		public static string ConfigPath => Path.Combine(AppContext.BaseDirectory, "config.json");

		public static AppConfig LoadOrDefault()
		{
			try
			{
				// Cleared on every call so an error from an earlier load does not carry over to a
				// later successful one.
				LastLoadError = "";
				if (!File.Exists(ConfigPath))
				{
					var cfg = new AppConfig();
					// A failed write here is caught below, so the caller still gets validated
					// defaults and LastLoadError holds the message.
					Save(cfg);
					return Validate(cfg);
				}

				var json = File.ReadAllText(ConfigPath);
				var opts = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
				// A file containing the JSON literal null deserializes to null, hence the fallback
				// to defaults.
				var loaded = JsonSerializer.Deserialize<AppConfig>(json, opts) ?? new AppConfig();
				return Validate(loaded);
			}
			catch (Exception ex)
			{
				LastLoadError = ex.Message;
				return Validate(new AppConfig());
			}
		}

		public static void Save(AppConfig cfg)
		{
			cfg = Validate(cfg);
			var opts = new JsonSerializerOptions { WriteIndented = true };
			var json = JsonSerializer.Serialize(cfg, opts);
			File.WriteAllText(ConfigPath, json);
		}

		public static string LastLoadError { get; private set; } = "";

		private static AppConfig Validate(AppConfig cfg)
		{
			cfg.ComPort = (cfg.ComPort ?? "").Trim();
			// Example: PollMs 0 becomes 2 and 5000 becomes 1000.
			cfg.PollMs = Math.Clamp(cfg.PollMs, 2, 1000);
			cfg.PedalDebounceMs = Math.Clamp(cfg.PedalDebounceMs, 5, 500);

			// Any other count replaces the whole array with the two default endpoints, discarding
			// the entries that were loaded.
			if (cfg.Endpoints == null || cfg.Endpoints.Length != 2)
			{
				// Enforce SO2R endpoint count
				cfg.Endpoints = new AppConfig().Endpoints;
			}

			for (int i = 0; i < cfg.Endpoints.Length; i++)
			{
				// A null entry becomes a fresh EndpointConfig, so it takes that class's defaults,
				// including Enabled true and Name "Radio".
				var e = cfg.Endpoints[i] ?? new EndpointConfig();
				e.Name = (e.Name ?? $"Radio {i + 1}").Trim();
				e.Host = (e.Host ?? "").Trim();
				e.Port = Math.Clamp(e.Port, 1, 65535);
				// Any value other than 2, such as 0 or 3, maps to pedal 1.
				e.AssignedPedal = (e.AssignedPedal == 2) ? 2 : 1;
				cfg.Endpoints[i] = e;
			}

			// If both enabled, ensure they don't collide on the same assigned pedal
			if (cfg.Endpoints[0].Enabled && cfg.Endpoints[1].Enabled)
			{
				// Example: if both are on pedal 2, endpoint 1 is moved to pedal 1 and endpoint 0
				// keeps its choice.
				if (cfg.Endpoints[0].AssignedPedal == cfg.Endpoints[1].AssignedPedal)
				{
					// force a sane mapping
					cfg.Endpoints[1].AssignedPedal = (cfg.Endpoints[0].AssignedPedal == 1) ? 2 : 1;
				}
			}

			cfg.RigctlLineEnding ??= "";
			return cfg;
		}
	}
}
