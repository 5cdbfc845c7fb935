using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using garmeLin;
using garmeLin.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The UPS stand-in on its pseudo-terminal, the service started by the host stand-in, and the
    /// agent's end of the channel. Run inside stubs/masked-dev.sh, where the only port is the stand-in's.
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        public readonly Process StandIn;
        readonly Ups_Service.Service1 _service = new Ups_Service.Service1();

        public ServiceFixture()
        {
            if (!SerialPort.GetPortNames().SequenceEqual(new[] { "/dev/ttyUSB0" }))
                throw new InvalidOperationException("run the tests through stubs/masked-dev.sh: only the UPS stand-in's port may be seen");
            // Runs before the service starts, so the service uses the test database path.
            Shared.Init();
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the build output directory until it finds the stubs folder.
            while (!File.Exists(Path.Combine(root, "stubs", "ups_standin.py")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            string link = Environment.GetEnvironmentVariable("UPS_PORT_LINK");
            StandIn = Process.Start(new ProcessStartInfo("python3", string.Format("\"{0}\" --link \"{1}\"", Path.Combine(root, "stubs", "ups_standin.py"), link))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            });
            StandIn.StandardOutput.ReadLine();
            ServiceHost.Program.Start(_service);
            // The agent retries Init for up to ten seconds until the service's end accepts it.
            Assert.True(Shared.WaitFor(() => { ServiceAdapter.Init(); return ServiceAdapter.isConnected; }, 10));
        }

        public string Exchange(ServiceAdapter.Commands cmd, string text, ServiceAdapter.Commands answer)
        {
            ServiceAdapter.Send(cmd, text);
            ServiceAdapter.Commands got;
            string reply = null;
            // Replies of other kinds are read and dropped; WaitFor's result is ignored, so after a
            // timeout reply holds whatever the last Read left there.
            Shared.WaitFor(() => ServiceAdapter.Read(out got, out reply) && got == answer, 5);
            return reply;
        }

        // asks for the service's messages until one fits
        public string WaitForMessage(Func<string, bool> fits, int seconds = 40)
        {
            string found = null;
            Shared.WaitFor(() =>
            {
                // A Req answer holds the service's messages, one per line; a missing answer counts
                // as none.
                string messages = Exchange(ServiceAdapter.Commands.Req, null, ServiceAdapter.Commands.ReqAns) ?? "";
                found = messages.Split('\n').LastOrDefault(fits);
                return found != null;
            }, seconds);
            return found;
        }

        public void Dispose()
        {
            ServiceAdapter.Close();
            ServiceHost.Program.Stop(_service);
            StandIn.StandardInput.WriteLine("quit");
            StandIn.WaitForExit(5000);
        }
    }

    public class EndToEndTests : IClassFixture<ServiceFixture>
    {
        readonly ServiceFixture _ups;

        public EndToEndTests(ServiceFixture ups)
        {
            _ups = ups;
        }

        [Fact]
        public void ChannelAnswersInitReqAndCmd()
        {
            string init = _ups.Exchange(ServiceAdapter.Commands.Init, null, ServiceAdapter.Commands.InitAns);
            Assert.Equal(4, init.Length);
            Assert.Equal('1', init[2]);
            Assert.NotNull(_ups.Exchange(ServiceAdapter.Commands.Cmd, "JOURNAL", ServiceAdapter.Commands.CmdAns));
            // The JOURNAL command's effect appears as a JOURNAL: message on a later Req.
            Assert.NotNull(_ups.WaitForMessage(m => m.StartsWith("JOURNAL:"), 5));

            // the service's end, closing, tells the agent to stop, and the agent's end keeps that
            // for its reader after the pipe has closed; then the service listens again for the other tests
            Ups_Service.ServiceAdapter.Close();
            // Gives the close time to reach the agent before its end is read.
            Thread.Sleep(1000);
            ServiceAdapter.Commands got;
            string text;
            Assert.True(Shared.WaitFor(() => ServiceAdapter.isConnected && ServiceAdapter.Read(out got, out text) && got == ServiceAdapter.Commands.Stop, 5));
            // The service's end listens again, and the agent reconnects as the fixture did.
            Ups_Service.ServiceAdapter.Init();
            Assert.True(Shared.WaitFor(() => { ServiceAdapter.Init(); return ServiceAdapter.isConnected; }, 10));
        }

        [Fact]
        public void PollingRelaysTheStandInsReadingsAndModeChanges()
        {
            Assert.Equal("MODEL:UPStel 1000-48RS;000123;1.02", _ups.WaitForMessage(m => m.StartsWith("MODEL:")));
            Assert.StartsWith("Q1:(220.0 220.0 220.0 025 50.0 54.0", _ups.WaitForMessage(m => m.StartsWith("Q1:")));
            Assert.Equal("STATUS:50.0;2.3;500;400;35.0", _ups.WaitForMessage(m => m.StartsWith("STATUS:")));

            _ups.StandIn.StandardInput.WriteLine("mains off");
            Assert.NotNull(_ups.WaitForMessage(m => m == "RAWMODE:I"));
            Assert.Contains(sqliteHelper.getMessages(), m => m.msg == "WARNING:Автономный режим");
            Assert.Contains(sqliteHelper.getMessages(), m => m.msg == "ALARM:Напряжение сети не в норме");
            _ups.StandIn.StandardInput.WriteLine("mains on");
            Assert.NotNull(_ups.WaitForMessage(m => m == "RAWMODE:Y"));

            _ups.StandIn.StandardInput.WriteLine("beeper off");
            Assert.NotNull(_ups.WaitForMessage(m => m == "WARNING:Звуковая сигнализация выключена"));
            _ups.StandIn.StandardInput.WriteLine("beeper on");
            Assert.NotNull(_ups.WaitForMessage(m => m == "MSG:Звуковая сигнализация включена"));

            // a reply cut short (a text one, then the journal's) times out, and the next ones come whole
            foreach (string request in new[] { "F", "4350" })
            {
                _ups.StandIn.StandardInput.WriteLine("cut " + request);
                Thread.Sleep(500);
                // Drops messages already queued before the counting starts.
                _ups.Exchange(ServiceAdapter.Commands.Req, null, ServiceAdapter.Commands.ReqAns);
                List<string> q1 = new List<string>();
                Shared.WaitFor(() =>
                {
                    q1.AddRange((_ups.Exchange(ServiceAdapter.Commands.Req, null, ServiceAdapter.Commands.ReqAns) ?? "").Split('\n').Where(m => m.StartsWith("Q1:")));
                    return q1.Count >= 2;
                }, 30);
                // The first two Q1 messages after the cut must be whole readings, opening with the
                // bracket.
                Assert.Equal(2, q1.Take(2).Count(m => m.StartsWith("Q1:(")));
            }
        }

        [Fact]
        public void SettingsDialogWritesTheUpsRegisterAndKeepsShutdownSettings()
        {
            // Loads the service's current SNOM values into Global so the dialog opens showing
            // them.
            Assert.True(Global.parseSNOM(_ups.WaitForMessage(m => m.StartsWith("SNOM:")).Substring(5)));
            using (frmUPSConfig dialog = new frmUPSConfig())
            {
                // Makes sure the new value is really a change.
                Assert.NotEqual("155", dialog.upsBoxes[0].Text);
                dialog.upsBoxes[0].Text = "155";
                dialog.boxTime.Text = "77";
                Assert.True(dialog.apply());
                Assert.True(dialog.setData);
            }
            // The service writes the register, and its next SNOM report starts with the new value.
            Assert.NotNull(_ups.WaitForMessage(m => m.StartsWith("SNOM:155;")));
            // Reconnecting reloads the configuration, showing the shutdown time was saved.
            sqliteHelper.Connect();
            Assert.Equal("77", sqliteHelper.getConfig("shutdown_time"));
        }
    }
}
