using System;
using System.Collections.Generic;
using System.IO;
using Pegasus.Components;
using Pegasus.Library;
using Xunit;

namespace FenmeNix.Tests
{
    public class PegasusTests
    {
        readonly PegasusPen pen = new PegasusPen();
        readonly List<string> seen = new List<string>();

        public static string Driver(string events, string pages = "")
        {
            string dir = Path.Combine(Path.GetTempPath(), "pen-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "events"), events);
            File.WriteAllText(Path.Combine(dir, "pages"), pages);
            Environment.SetEnvironmentVariable("PEGROUTE_EVENTS", Path.Combine(dir, "events"));
            Environment.SetEnvironmentVariable("PEGDL_PAGES", Path.Combine(dir, "pages"));
            return Path.Combine(dir, "pages");
        }

        [Fact]
        public void EnabledPenReportsTheDriversEventsAndFollowsTheConnection()
        {
            Driver("18 0 0\npause 50\n1 1000 2000\n2 1100 2100\n3 1200 2200\n16 1 0\n8 0 0\n24 1 0\n19 0 0\n");
            pen.OnConnect += (s, e) => seen.Add("connect " + pen.Device.ProductID + " " + PenDevice());
            pen.OnPenDown += (s, e) => seen.Add("down " + e.x + " " + e.y);
            pen.OnPenMove += (s, e) => seen.Add("move " + e.x + " " + e.y);
            pen.OnPenUp += (s, e) => seen.Add("up " + e.x + " " + e.y);
            pen.OnBatteryStatus += (s, e) => seen.Add("battery " + e.Status);
            pen.OnLowSignal += (s, e) => seen.Add("low signal");
            pen.OnPenModeChange += (s, e) => seen.Add("mode " + e.Mode + " " + pen.Device.PenMode);
            pen.OnDisconnect += (s, e) => seen.Add("disconnect " + PenDevice());
            pen.Enabled = true;
            Ui.Until(() => seen.Count == 9);
            Assert.Equal(new[] {
                "connect 44 False", "connect 44 True", "down 1000 2000", "move 1100 2100", "up 1200 2200",
                "battery BatteryLow", "low signal", "mode Mouse Mouse", "disconnect False"
            }, seen.GetRange(0, 9));
        }

        [Fact]
        public void DeviceReadsAndSetsTheReceiversValues()
        {
            Driver("18 0 0\n");
            pen.Enabled = true;
            Device device = pen.Device;
            Assert.Equal(new object[] { 44u, 0x203u, 1u, 1200u, true, 5000u, BatteryStatus.Normal, DevicePosition.Top, 0, PenMode.Pen },
                new object[] { device.ProductID, device.Firmware, device.Port, device.MouseResolution, device.OrientationSupport,
                    device.DeviceOffset, device.BatteryStatus, device.DevicePosition, device.DeviceAngle, device.PenMode });
            device.DevicePosition = DevicePosition.Right;
            device.PenMode = PenMode.Mouse;
            Assert.Equal(DevicePosition.Right, device.DevicePosition);
            Assert.Equal(270, device.DeviceAngle);
            Assert.Equal(PenMode.Mouse, device.PenMode);
        }

        [Fact]
        public void DownloadReadsThePagesAndEraseEmptiesThem()
        {
            string pages = Driver("", "page\n10 20 1\n11 21 2\n12 22 3\npage flipped\n30 40 1\n31 41 3\n");
            Notebook notebook = pen.Download();
            Assert.True(pen.Downloaded);
            Assert.False(pen.Saved);
            Assert.Equal(2, notebook.Notes.Count);
            Assert.Equal(new[] { 44u, 44u }, notebook.Notes.ConvertAll(n => n.ProductID));
            Assert.Equal(new[] { false, true }, notebook.Notes.ConvertAll(n => n.IsDataFlipped));
            PointState last = notebook.Notes[0].Data[2];
            Assert.Equal(new[] { 3, 2 }, notebook.Notes.ConvertAll(n => n.Data.Count));
            Assert.Equal(new[] { 12, 22, 3 }, new[] { last.x, last.y, last.State });
            pen.Saved = true;
            Assert.True(pen.Saved);
            pen.Erase();
            Assert.Equal("", File.ReadAllText(pages));
            Assert.Empty(pen.Download().Notes);
        }

        string PenDevice()
        {
            return pen.Enabled ? pen.Connected.ToString() : "False";
        }
    }
}
