using System;
using System.Linq;
using System.Reflection;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Xunit;

namespace FenmeNix.Tests
{
    public class BoardTests
    {
        Board a, b;

        public BoardTests()
        {
            Ui.Reset();
            PegasusTests.Driver("");
            // At Debug, the board's first WAN IP check, which runs before the form has a handle,
            // writes to the log box from its thread.
            Logger.Logger.logLevel = Logger.Logger.MessageTypes.Info;
        }


        static string SavedSettings()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FenmeNix");
            return File.ReadAllText(new DirectoryInfo(folder).GetFiles("user.config", SearchOption.AllDirectories)
                .Where(f => f.DirectoryName.Contains("FenmeNix.Tests.exe")).OrderBy(f => f.LastWriteTime).Last().FullName);
        }

        [Fact]
        public void StartShowsTheBoardWithItsPanelTrialLineAndVersion()
        {
            // A licence made for another machine's request code leaves it a trial.
            string key = Path.Combine(Ui.Dir, "FenmeNix.key");
            using (FileStream fs = File.Create(key))
                new BinaryFormatter().Serialize(fs, new global::FenmeNix.KeyData { userName = "Someone", preKey = "0" });
            try
            {
                a = new Board();
            }
            finally
            {
                File.Delete(key);
            }
            Assert.Equal(Application.ProductName + " - " + Application.ProductVersion, a.Form.Text);
            var exe = typeof(global::FenmeNix.FenmeNix).Assembly;
            Assert.Equal("FenmeNix 1.0.0", exe.GetCustomAttribute<AssemblyProductAttribute>().Product + " "
                + exe.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion);
            string info = a.Get<Label>("copyrightInfoPanel").Text;
            Assert.StartsWith("Próba verzió", info);
            Assert.EndsWith("VER: " + Application.ProductVersion, info);
            Assert.True(a.Get<Panel>("panel").Visible);
            Assert.True(a.Pixel(10, 10, Ui.Field<Color>(a.Form, "bgColor")) && a.Near(290, 300, Color.Red));
        }

        [Fact]
        public void DrawingWithTheMouseDrawsTheLine()
        {
            a = new Board();
            a.Draw(new Point(100, 100), new Point(200, 200));
            Point mid = a.OnImage(150, 150), off = a.OnImage(150, 100);
            Assert.True(a.Near(mid.X, mid.Y, a.Pen.Color));
            Assert.False(a.Near(off.X, off.Y, a.Pen.Color));
        }

        [Fact]
        public void DrawingWithThePenDrawsAndShowsTheDevice()
        {
            PegasusTests.Driver("pause 1000\n18 0 0\n16 1 0\n1 -1300 5200\n2 0 6500\n3 0 6500\n8 0 0\n");
            a = new Board();
            Logger.Logger.logLevel = Logger.Logger.MessageTypes.Debug;
            Ui.Until(() => a.Log.Contains("OnLowSignal"));
            Assert.True(a.Near(590, 350, a.Pen.Color));
            Assert.Contains("OnBatteryStatus: Low", a.Log);
            Assert.Equal(Color.Green, a.Get<Button>("connection").BackColor);
            Assert.Equal(Color.Red, a.Get<Button>("signal").BackColor);
            Assert.Contains("ProductID: 44\n", a.Get<RichTextBox>("device").Text);
            a.Get<RadioButton>("mouseMode").Checked = true;
            Assert.Equal(Pegasus.Library.PenMode.Mouse, a.Pegasus.Device.PenMode);
            a.Get<RadioButton>("DPLeft").PerformClick();
            Assert.Equal(90, a.Pegasus.Device.DeviceAngle);
            a.Get<CheckBox>("enablePen").Checked = false;
            Assert.Equal(Color.Red, a.Get<Button>("connection").BackColor);
            Assert.Null(a.Pegasus.Device);
        }

        [Fact]
        public void ClearColourWidthAndBackgroundAreAppliedAndKept()
        {
            a = new Board();
            a.Draw(new Point(100, 100), new Point(200, 200));
            a.Get<RadioButton>("Landscape").Checked = true;
            a.Click("clearButton");
            Assert.True(Ui.Shown("Biztos törlöd a táblát?"));
            Point mid = a.OnImage(150, 150);
            Assert.True(a.Pixel(mid.X, mid.Y, Ui.Field<Color>(a.Form, "bgColor")) && a.Near(145, 300, Color.Red) && !a.Near(290, 300, Color.Red));
            a.Get<NumericUpDown>("width").Value = 5;
            Ui.Dialog = d => { ((ColorDialog)d).Color = Color.Blue; return DialogResult.OK; };
            a.Click("colorButton");
            Ui.Dialog = d => { ((ColorDialog)d).Color = Color.Yellow; return DialogResult.OK; };
            a.Click("bgColor_button");
            Assert.True(a.Pixel(mid.X, mid.Y, Color.Yellow));
            Assert.Equal(new object[] { Color.Blue.ToArgb(), 5f }, new object[] { a.Pen.Color.ToArgb(), a.Pen.Width });
            Assert.Contains("<value>Yellow</value>", SavedSettings());
            Assert.Contains("<value>Blue</value>", SavedSettings());
            a = new Board();
            Assert.True(a.Pixel(10, 10, Color.Yellow));
            Assert.Equal(new object[] { Color.Blue.ToArgb(), 5f }, new object[] { a.Pen.Color.ToArgb(), a.Pen.Width });
            Ui.Dialog = d => { ((ColorDialog)d).Color = Color.Black; return DialogResult.OK; };
            a.Click("colorButton");
            Ui.Dialog = d => { ((ColorDialog)d).Color = Color.White; return DialogResult.OK; };
            a.Click("bgColor_button");
            a.Get<NumericUpDown>("width").Value = 2;
        }

        [Fact]
        public void LoadDrawsTheImageStretchedOrNotAndSaveWritesAJpeg()
        {
            a = new Board();
            Ui.Choose(Board.Image(Color.Red));
            a.Click("loadButton");
            Assert.True(a.Pixel(1000, 900, Color.Red));
            a.Get<CheckBox>("StretchImage").Checked = false;
            Ui.Choose(Board.Image(Color.Lime));
            a.Click("loadButton");
            Assert.True(a.Pixel(50, 50, Color.Lime) && a.Pixel(150, 150, Color.Red));
            Ui.Choose("/proc/board.jpg");
            a.Click("saveButton");
            Assert.True(Ui.Shown("A mentés nem sikerült!"));
            string jpeg = Board.NewFile("board.jpg");
            Ui.Choose(jpeg);
            a.Click("saveButton");
            byte[] saved = File.ReadAllBytes(jpeg);
            File.Delete(jpeg);
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, new ArraySegment<byte>(saved, 0, 2));
        }

        [Fact]
        public void TestSheetFillsThePageFrameAndIsOfferedForPrinting()
        {
            a = new Board();
            bool printing = false;
            var choose = Ui.Choose(Board.Image(Color.Blue, 210, 297));
            Ui.Dialog = d =>
            {
                printing |= d is PrintDialog && ((PrintDialog)d).Document.DocumentName == "FenmeNix";
                return choose(d);
            };
            a.Click("loadTestSheedButton");
            Assert.True(printing);
            Assert.True(a.Pixel(400, 300, Color.Blue) && !a.Pixel(200, 300, Color.Blue));
        }
   
        [Fact]
        public void WanIpLabelShowsTheAddressTheSiteSees()
        {
            Site.Serve();
            a = new Board();
            Label ip = a.Get<Label>("localIP");
            Ui.Until(() => ip.Text.StartsWith("127.0.0.1"));
            bool ours = System.Net.Dns.GetHostAddresses("").Any(x => x.ToString() == "127.0.0.1");
            Assert.Equal(ours ? "127.0.0.1" : "127.0.0.1 (ROUTER)", ip.Text);
            Assert.Equal(ours ? Color.Green : Color.Red, ip.ForeColor);
        }

        [Fact]
        public void UpdateAtStartIsOfferedAndNoGoesOn()
        {
            Site.Serve("readme.txt", "a newer readme");
            Ui.Reset(DialogResult.No);
            a = new Board();
            Ui.Until(() => Ui.Shown("ÚJ PROGRAMFRISSÍTÉS ÉRHETŐ EL!"));
            System.Threading.Thread.Sleep(500);
            Assert.False(a.Form.IsDisposed);
        }

        [Fact]
        public void UpdateAtStartAnsweredYesStartsTheUpdaterAndExits()
        {
            Site.Serve("readme.txt", "a newer readme");
            Ui.Reset(DialogResult.Yes);
            a = new Board();
            Ui.Until(() => Ui.Kill("updater.exe"));
            Ui.Until(() => a.Form.IsDisposed);
        }

        [Fact]
        public void PanelKeysAndButtonsDoTheirWork()
        {
            a = new Board();
            Panel panel = a.Get<Panel>("panel");
            Ui.Raise(a.Form, "OnKeyPress", new KeyPressEventArgs((char)27));
            Assert.False(panel.Visible);
            Ui.Raise(a.Form, "OnKeyPress", new KeyPressEventArgs((char)27));
            Assert.True(panel.Visible);

            a.Get<CheckBox>("showDebugPanel").Checked = true;
            Assert.True(a.Get<Panel>("debugPanel").Visible);
            Assert.True(a.Get<RadioButton>("InfoLogLevel").Checked);
            a.Click("button3");
            Assert.Equal("", a.Log);
            a.Get<RadioButton>("WarningLogLevel").Checked = true;
            Assert.Equal(Logger.Logger.MessageTypes.Warning, Logger.Logger.logLevel);

            Ui.Reset(DialogResult.No);
            a.Click("closeButton");
            Assert.True(Ui.Shown("Biztos ki akarsz lépni a programból?"));
            Assert.False(a.Form.IsDisposed);
            Ui.Reset(DialogResult.Yes);
            a.Click("closeButton");
            Assert.True(a.Form.IsDisposed);
        }
    }
}
