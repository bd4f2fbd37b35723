/*
 * Exercises ConfigService by writing JSON to ConfigService.ConfigPath and reading it back with
 * LoadOrDefault, checking what a missing file, a broken file, out-of-range values and a pedal
 * clash turn into. Every test replaces or deletes the same file first, so none depends on what an
 * earlier test left there.
 */
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)] // the tests share config.json and the stand-ins

namespace WFVIEW_FOOTPEDAL.Tests
{
    public class ConfigTests
    {
        /// <summary>
        /// Overwrites the shared config file, so the result reflects only this JSON after
        /// LoadOrDefault's parsing and validation.
        /// </summary>
        private static AppConfig Load(string json)
        {
            File.WriteAllText(ConfigService.ConfigPath, json);
            return ConfigService.LoadOrDefault();
        }

        [Fact]
        public void MissingConfigIsWrittenWithDefaults()
        {
            // File.Delete does not throw when the file is already gone, so this works on a first
            // run too.
            File.Delete(ConfigService.ConfigPath);

            var cfg = ConfigService.LoadOrDefault();

            // A missing file is not a load error: LastLoadError stays empty, unlike the malformed
            // case below.
            Assert.Equal("", ConfigService.LastLoadError);
            Assert.Equal("COM5", cfg.ComPort);
            // The defaults are written back to disk, second endpoint on 4533.
            Assert.Contains("\"Port\": 4533", File.ReadAllText(ConfigService.ConfigPath));
        }

        [Fact]
        public void MalformedConfigSetsLastLoadErrorAndUsesDefaults()
        {
            // Truncated JSON; the asserts expect default values (PollMs 10, first port 4532), not
            // partly parsed ones.
            var cfg = Load("{ \"PollMs\": ");

            Assert.NotEqual("", ConfigService.LastLoadError);
            Assert.Equal(10, cfg.PollMs);
            Assert.Equal(4532, cfg.Endpoints[0].Port);
        }

        [Fact]
        public void ValidateClampsAndKeepsExactlyTwoEndpoints()
        {
            // Trace: the COM port is trimmed, PollMs 0 rises to 2 and debounce 9999 falls to 500,
            // the same bounds as nudPollMs and nudDebounceMs; the one-entry Endpoints list is not
            // padded but replaced, since port 1 is lost.
            var cfg = Load("{ \"ComPort\": \" /dev/ttyUSB0 \", \"PollMs\": 0, \"PedalDebounceMs\": 9999, \"Endpoints\": [ { \"Port\": 1 } ] }");

            Assert.Equal("/dev/ttyUSB0", cfg.ComPort);
            Assert.Equal(2, cfg.PollMs);
            Assert.Equal(500, cfg.PedalDebounceMs);
            Assert.Equal(new[] { 4532, 4533 }, new[] { cfg.Endpoints[0].Port, cfg.Endpoints[1].Port });

            // Ports clamp to 1..65535; pedal 7 ends as 1 rather than being clamped to 2.
            cfg = Load("{ \"Endpoints\": [ { \"Port\": 70000, \"AssignedPedal\": 7 }, { \"Port\": -5, \"AssignedPedal\": 2 } ] }");

            Assert.Equal(65535, cfg.Endpoints[0].Port);
            Assert.Equal(1, cfg.Endpoints[1].Port);
            Assert.Equal(new[] { 1, 2 }, new[] { cfg.Endpoints[0].AssignedPedal, cfg.Endpoints[1].AssignedPedal });
        }

        [Fact]
        public void PedalClashOfTwoEnabledRadiosIsRemapped()
        {
            // Both enabled on pedal 2: the first keeps it and the second is moved to pedal 1.
            var cfg = Load("{ \"Endpoints\": [ { \"AssignedPedal\": 2 }, { \"AssignedPedal\": 2 } ] }");
            Assert.Equal(new[] { 2, 1 }, new[] { cfg.Endpoints[0].AssignedPedal, cfg.Endpoints[1].AssignedPedal });

            // A disabled radio may share a pedal; it is not remapped.
            cfg = Load("{ \"Endpoints\": [ { \"AssignedPedal\": 2 }, { \"Enabled\": false, \"AssignedPedal\": 2 } ] }");
            Assert.Equal(2, cfg.Endpoints[1].AssignedPedal);
        }
    }
}
