/*
 * Drives a real Coordinator end to end: pedal states go in through StandIns.Pedals, and the result
 * is read back as each rigctld's PTT through Rig.Ptt, polled with Until. The first character of a
 * state is pedal 1 and the second pedal 2, and Config() assigns pedal 1 to radio 1 and pedal 2 to
 * radio 2. Each test disposes its Coordinator through using, and the constructor releases both
 * pedals, so no test starts with a pedal held.
 */
using System.Collections.Concurrent;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace WFVIEW_FOOTPEDAL.Tests
{
    /// <summary>
    /// The name must match the CollectionDefinition in StandIns.cs, so one StandIns instance (pty
    /// and both rigctld processes) serves every test here.
    /// </summary>
    [Collection("pedal device and radios")]
    public class PedalRadioTests
    {
        private readonly StandIns _s;
        private readonly Rig _rig1, _rig2;

        public PedalRadioTests(StandIns s)
        {
            _s = s;
            (_rig1, _rig2) = (s.Rigs[0], s.Rigs[1]);
            // xUnit builds a new instance per test, so this reset runs before each one.
            s.Pedals("00");
        }

        private static bool Until(System.Func<bool> condition) => StandIns.Until(condition);

        [Fact]
        public void PedalKeysItsRadioAndReleaseUnkeysAll()
        {
            using var c = _s.Start(_s.Config());

            // "10" holds pedal 1 only.
            _s.Pedals("10");
            Assert.True(Until(() => _rig1.Ptt() == 1));
            Assert.Equal(0, _rig2.Ptt());

            _s.Pedals("00");
            Assert.True(Until(() => _rig1.Ptt() == 0));

            // Once pedal 1 is released, pedal 2 may take over.
            _s.Pedals("01");
            Assert.True(Until(() => _rig2.Ptt() == 1));
            Assert.Equal(0, _rig1.Ptt());
        }

        [Fact]
        public void OtherPedalIsIgnoredWhileOneIsActive()
        {
            using var c = _s.Start(_s.Config());
            _s.Pedals("10");
            Assert.True(Until(() => _rig1.Ptt() == 1));
            // Subscribed after radio 1 is keyed, so only changes caused by pedal 2 are counted.
            int changes = 0;
            c.RadioTxChanged += (i, tx) => Interlocked.Increment(ref changes);

            _s.Pedals("11");
            // With PollMs 5 and debounce 20, 300 ms leaves many poll cycles for a wrong change to
            // show.
            Thread.Sleep(300);
            _s.Pedals("10");
            Thread.Sleep(300);

            // Neither pressing nor releasing pedal 2 produced any event, and radio 1 stayed keyed.
            Assert.Equal(0, changes);
            Assert.Equal(new[] { 1, 0 }, new[] { _rig1.Ptt(), _rig2.Ptt() });
        }

        [Fact]
        public void BlipShorterThanDebounceKeysNothing()
        {
            // A 400 ms debounce; the press below lasts only about 100 ms.
            using var c = _s.Start(_s.Config(debounceMs: 400));
            int keyed = 0;
            c.RadioTxChanged += (i, tx) => { if (tx) Interlocked.Increment(ref keyed); };

            _s.Pedals("10");
            Thread.Sleep(100);
            _s.Pedals("00");
            // 800 ms is past the debounce time, so a late key would already have shown.
            Thread.Sleep(800);
            Assert.Equal(0, keyed);

            // A held press still keys, so the blip was filtered rather than the pedal ignored.
            _s.Pedals("10");
            Assert.True(Until(() => _rig1.Ptt() == 1));
        }

        [Fact]
        public void LostDeviceInhibitsTxUntilItIsBack()
        {
            using var c = _s.Start(_s.Config());
            var events = new ConcurrentQueue<string>();
            c.TxInhibitChanged += (on, reason) => events.Enqueue("inhibit " + on);
            c.UserAlert += msg => events.Enqueue(msg);
            _s.Pedals("10");
            Assert.True(Until(() => _rig1.Ptt() == 1));
            // Drains the events raised while keying, so only those of the loss are examined.
            while (events.TryDequeue(out _)) { }

            // Removing the lines file is how these tests take the pedal device away.
            System.IO.File.Delete(_s.LinesFile);
            Assert.True(Until(() => _rig1.Ptt() == 0 && c.IsTxInhibited));
            // The inhibit must be raised before the user alert.
            Assert.Equal("inhibit True", events.ToArray()[0]);
            Assert.StartsWith("Pedal device disconnected", events.ToArray()[1]);

            _s.Pedals("10"); // back with pedal 1 held: no key
            Assert.True(Until(() => !c.IsTxInhibited));
            Assert.Contains("inhibit False", events);
            // The inhibit is cleared, but the pedal held across the reconnect must still not key
            // the radio.
            Thread.Sleep(300);
            Assert.Equal(0, _rig1.Ptt());

            // Releasing and pressing again after the reconnect keys normally.
            _s.Pedals("00");
            Thread.Sleep(100);
            _s.Pedals("10");
            Assert.True(Until(() => _rig1.Ptt() == 1));
        }

        [Fact]
        public void PanicUnkeysTransmittingRadio()
        {
            using var c = _s.Start(_s.Config());
            _s.Pedals("01");
            Assert.True(Until(() => _rig2.Ptt() == 1));

            c.PanicRx("ESC");

            // The panic call must unkey radio 2 while pedal 2 is still held.
            Assert.True(Until(() => _rig2.Ptt() == 0));
        }

        [Fact]
        public void RestartedRadioGetsThePttAgain()
        {
            using var c = _s.Start(_s.Config());
            var lost = false;
            // Records whether endpoint 0 went into Retrying, proof that the link loss was seen.
            c.ConnChanged += (i, state, err) => lost |= i == 0 && state == EndpointState.Retrying;
            _s.Pedals("10");
            Assert.True(Until(() => _rig1.Ptt() == 1));

            // Pedal 1 stays held; a restarted dummy rig reports PTT 0, so reading 1 afterwards
            // means the PTT was sent again on reconnect.
            _rig1.Stop();
            Assert.True(Until(() => lost));
            _rig1.Start();

            Assert.True(Until(() => _rig1.Ptt() == 1));
        }

        [Fact]
        public void MainFormShowsEachRadiosLink()
        {
            var cfg = _s.Config();
            // Radio 2 is pointed at a port with no listener, so its label must show the connect
            // error.
            cfg.Endpoints[1].Port = 45329; // nothing listens there
            // Saved before the form is built, since MainForm is given no config directly.
            ConfigService.Save(cfg);

            using var form = new MainForm();
            form.Show();
            var r1 = form.Controls.Find("lblRadio1Diag", true)[0];
            var r2 = form.Controls.Find("lblRadio2Diag", true)[0];
            var pedal = form.Controls.Find("lblPedalDiag", true)[0];

            // Until pumps messages, which lets the form update its labels while the test waits;
            // the texts are shown on failure.
            Assert.True(Until(() => r1.Text == "OK" && r2.Text == "Connection refused"), r1.Text + " / " + r2.Text);
            Assert.Equal("OK", pedal.Text);
            form.Close();
        }
    }
}
