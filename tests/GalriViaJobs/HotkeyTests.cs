using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using global::GalriVia.ClientIPC;
using Xunit;

namespace Tests.GalriViaJobs
{
    /// <summary>The global-hotkey client against the hotkey-service stand-in (stubs/HotkeyService) on a free loopback port.</summary>
    public class HotkeyTests
    {
        private static void Until(Func<bool> done, int ms = 10000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(ms);
            while (!done())
            {
                Assert.True(DateTime.UtcNow < end, "timed out");
                Thread.Sleep(20);
            }
        }

        [Fact]
        public void IPCSocket_RegistersUpdatesUnregistersHearsPressesAndHeartbeats()
        {
            var service = new HotkeyService.Service();
            service.Start();
            try
            {
                var pressed = new List<int>();
                var disconnected = new ManualResetEventSlim();
                var socket = new IPCSocket(IPAddress.Loopback, service.Port);
                socket.OnHotkeyPressed = id => { lock (pressed) pressed.Add(id); };
                socket.OnDisconned += () => disconnected.Set();
                // The heartbeat goes every 30 s; the test shortens the client's own timer to see it sooner.
                ((System.Timers.Timer)typeof(IPCSocket).GetField("sendHeartbeatTimer", BindingFlags.NonPublic | BindingFlags.Instance)
                    .GetValue(socket)).Interval = 200;

                Assert.True(socket.Connect());
                Assert.True(socket.RegisterHotkey(new HotkeyRequestInfo("", 7, new List<int> { 17, 65 }, 500, 0)));
                var reg = service.WaitFor(m => (int)m["Action"] == (int)ActionType.CLIENT_REGISTER_REQUEST);
                Assert.Equal(new[] { 17, 65 }, reg["HotKeyInfoList"][0]["KeyList"].Select(k => (int)k));

                // The service's reply gave the client its id: the press is acknowledged and heartbeats carry it.
                Assert.Equal(1, service.Press(65, 17));
                Until(() => { lock (pressed) return pressed.SequenceEqual(new[] { 7 }); });
                service.WaitFor(m => (int)m["Action"] == (int)ActionType.CLIENT_ON_HOTKEY_PRESSED_RESPONSE && (int)m["FunctionId"] == 7 && (int)m["ClientId"] == 1);
                service.WaitFor(m => (int)m["Action"] == (int)ActionType.CLIENT_HEARTBEAT_REQUEST && (int)m["ClientId"] == 1);

                Assert.True(socket.UpdateHotkey(7, new List<int> { 17, 66 }, 500));
                service.WaitFor(m => (int)m["Action"] == (int)ActionType.CLIENT_REG_UPDATE_REQUEST);
                Assert.Equal(0, service.Press(17, 65));
                Assert.Equal(1, service.Press(17, 66));
                Until(() => { lock (pressed) return pressed.Count == 2; });

                // A hotkey updated through the very info it was registered with keeps its keys.
                var info8 = new HotkeyRequestInfo("", 8, new List<int> { 17, 67 }, 500, 0);
                Assert.True(socket.RegisterHotkey(info8));
                service.WaitFor(m => (int)m["Action"] == (int)ActionType.CLIENT_REGISTER_REQUEST && (int)m["HotKeyInfoList"][0]["FunctionId"] == 8);
                Assert.True(socket.UpdateHotkey(info8));
                var update8 = service.WaitFor(m => (int)m["Action"] == (int)ActionType.CLIENT_REG_UPDATE_REQUEST && (int)m["HotKeyInfoList"][0]["FunctionId"] == 8);
                Assert.Equal(new[] { 17, 67 }, update8["HotKeyInfoList"][0]["KeyList"].Select(k => (int)k));

                Assert.True(socket.UnRegisterHotkey(7));
                service.WaitFor(m => (int)m["Action"] == (int)ActionType.CLIENT_UNREGISTER_REQUEST);
                Assert.Equal(0, service.Press(17, 66));
                // Were the reply late, the resend names the removed hotkey alone: the other stays.
                typeof(IPCSocket).GetMethod("unregisterResponseTimer_Elapsed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(socket, new object[] { null, null });
                Until(() => service.Received.Count(m => (int)m["Action"] == (int)ActionType.CLIENT_UNREGISTER_REQUEST) == 2);
                Assert.All(service.Received.Where(m => (int)m["Action"] == (int)ActionType.CLIENT_UNREGISTER_REQUEST), m => Assert.Equal(7, (int)m["HotKeyInfoList"].Single()["FunctionId"]));
                Assert.Equal(1, service.Press(17, 67));

                service.Stop();
                Assert.True(disconnected.Wait(5000));
            }
            finally
            {
                service.Stop();
            }
        }
    }
}
