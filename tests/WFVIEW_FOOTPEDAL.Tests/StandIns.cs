/*
 * Builds the shared devices for the pedal and radio tests: a socat pty pair whose link PortLink is
 * opened as the COM port, pedal states written to LinesFile, and rigctld processes on ports 45320
 * and 45321. The constructor releases the pedals before socat starts, waits for the link to
 * appear, then starts each rig and waits until it answers; Dispose stops the rigs and kills socat.
 * Until is the shared wait: it polls a condition and pumps WinForms messages in between.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace WFVIEW_FOOTPEDAL.Tests
{
    /// <summary>
    /// The name must match the Collection attribute in PedalRadioTests exactly.
    /// </summary>
    [CollectionDefinition("pedal device and radios")]
    public class StandInsCollection : ICollectionFixture<StandIns> { }

    // The pedal device (a socat pty, its lines set through $PEDAL_LINES for stubs/footpedal/pedal_lines.so)
    // and two radios (rigctld dummy rigs on loopback), shared by the tests that use them.
    public sealed class StandIns : IDisposable
    {
        /// <summary>
        /// Read at construction, so a run without PEDAL_LINES fails at once with the message below.
        /// </summary>
        public readonly string LinesFile = Environment.GetEnvironmentVariable("PEDAL_LINES")
            ?? throw new InvalidOperationException("run through tests/run.sh (PEDAL_LINES, LD_PRELOAD)");
        public readonly string PortLink;
        public readonly Rig[] Rigs = { new Rig(45320), new Rig(45321) };
        private readonly Process _socat;

        public StandIns()
        {
            // The pty link is created in the same directory as the lines file.
            PortLink = Path.Combine(Path.GetDirectoryName(LinesFile)!, "pedal");
            Pedals("00");
            _socat = Run("socat", $"PTY,link={PortLink},raw,echo=0 PTY,raw,echo=0");
            // socat creates the link asynchronously, so the rigs are started only after it exists.
            Assert.True(Until(() => File.Exists(PortLink)));
            foreach (var rig in Rigs) rig.Start();
        }

        public void Pedals(string lines) => File.WriteAllText(LinesFile, lines);

        /// <summary>
        /// PollMs 5 and a 20 ms debounce keep the tests fast; pedal 1 goes to Radio 1 and pedal 2
        /// to Radio 2.
        /// </summary>
        public AppConfig Config(int debounceMs = 20) => new AppConfig
        {
            ComPort = PortLink,
            PollMs = 5,
            PedalDebounceMs = debounceMs,
            RigctlLineEnding = "\n",
            Endpoints = new[]
            {
                new EndpointConfig { Name = "Radio 1", Port = Rigs[0].Port, AssignedPedal = 1 },
                new EndpointConfig { Name = "Radio 2", Port = Rigs[1].Port, AssignedPedal = 2 }
            }
        };

        // A Coordinator on cfg, started, with both radios connected and the pedal device open
        public Coordinator Start(AppConfig cfg)
        {
            var c = new Coordinator(cfg);
            // Indexed by endpoint and set from ConnChanged, which is subscribed before Start so no
            // early event is missed.
            var connected = new bool[2];
            c.ConnChanged += (i, state, _) => connected[i] = state == EndpointState.Connected;
            c.Start();
            // Also waits for both rigs to read PTT 0, so a previous test's key has cleared.
            Assert.True(Until(() => connected[0] && connected[1] && c.IsPedalConnected && Rigs[0].Ptt() == 0 && Rigs[1].Ptt() == 0));
            return c;
        }

        /// <summary>
        /// UseShellExecute false starts the program directly, without the shell.
        /// </summary>
        public static Process Run(string file, string args) =>
            Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false })!;

        /// <summary>
        /// Returns false on timeout rather than throwing, so callers wrap it in Assert.True.
        /// </summary>
        public static bool Until(Func<bool> condition, int timeoutMs = 8000)
        {
            var sw = Stopwatch.StartNew();
            while (!condition())
            {
                if (sw.ElapsedMilliseconds > timeoutMs) return false;
                // Pumps pending WinForms messages so UI-thread events run while the test thread
                // waits.
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        public void Dispose()
        {
            foreach (var rig in Rigs) rig.Stop();
            // The rigs are stopped first, then the pty pair.
            _socat.Kill();
        }
    }

    // rigctld with Hamlib's dummy rig on a loopback port; Ptt() asks it with "t" (-1: not reachable)
    public sealed class Rig
    {
        public readonly int Port;
        private Process? _rigctld;

        public Rig(int port) => Port = port;

        public void Start()
        {
            _rigctld = StandIns.Run("rigctld", $"-m 1 -P RIG -T 127.0.0.1 -t {Port}");
            // Start returns only once rigctld answers a PTT query.
            Assert.True(StandIns.Until(() => Ptt() >= 0));
        }

        public void Stop()
        {
            _rigctld!.Kill();
            // Waits for exit, so the port is free before a later Start.
            _rigctld.WaitForExit();
        }

        public int Ptt()
        {
            // Up to 10 tries: an IOException or unparsable reply retries, but a refused connection
            // returns -1 at once.
            for (int attempt = 0; attempt < 10; attempt++)
            {
                try
                {
                    using var tcp = new TcpClient("127.0.0.1", Port);
                    var stream = tcp.GetStream();
                    // "t" asks rigctld for the PTT state; the reply line is a number.
                    stream.Write(Encoding.ASCII.GetBytes("t\n"), 0, 2);
                    if (int.TryParse(new StreamReader(stream).ReadLine(), out var ptt)) return ptt;
                }
                catch (IOException) { } // rigctld drops a query now and then: ask again
                catch (SocketException) { return -1; }
            }
            // Ten failed tries give -1, the same as unreachable.
            return -1;
        }
    }
}
