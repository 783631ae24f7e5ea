using System;
using System.Drawing;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Xunit;
using global::FenmeNix;

namespace FenmeNix.Tests
{
    public class NetworkTests
    {
        Board a, b;

        public NetworkTests()
        {
            Ui.Reset(DialogResult.Yes);
            PegasusTests.Driver("");
            Logger.Logger.logLevel = Logger.Logger.MessageTypes.Info;
        }


        [Fact]
        public void ConnectedBoardsExchangeVersionsPingAndDisconnect()
        {
            a = new Board();
            b = new Board();
            Board.Connect(a, b);
            Assert.True(Ui.Shown("A hálózati kapcsolat létrejött!"));
            string version = "Távoli program verzió: " + Application.ProductVersion;
            Ui.Until(() => a.Log.Contains(version) && b.Log.Contains(version));
            Assert.Equal("Bontás", a.Get<Button>("connectButton").Text);
            Ui.Until(() => !a.Get<Label>("replyTime").Text.EndsWith("\n0ms"));
            Assert.Matches("^00:00:[0-9]{2}$", a.Get<Label>("upTime").Text);
            a.Click("connectButton");
            Assert.True(Ui.Shown("A kapcsolat bontása után megszűnik"));
            Ui.Until(() => !a.Online && !b.Online);
            Assert.True(Ui.Shown("A hálózati kapcsolat megszakadt!"));
            Assert.Equal("Csatlakozás", a.Get<Button>("connectButton").Text);
        }

        [Fact]
        public void ConnectingWhereNobodyListensFails()
        {
            a = new Board();
            a.Get<TextBox>("remoteHost").Text = "127.0.0.1";
            a.Get<TextBox>("remoteHost").Focus();
            Ui.Raise(a.Get<TextBox>("remoteHost"), "OnKeyPress", new KeyPressEventArgs((char)13));
            Assert.True(Ui.Shown("A kapcsolódás sikertelen volt!"));
            Assert.False(a.Online);
        }

        [Fact]
        public void PeerOfAnotherMajorVersionIsDisconnected()
        {
            b = new Board();
            b.Get<CheckBox>("acceptInboundConnection").Checked = true;
            System.Threading.Thread.Sleep(200);
            using (TcpClient peer = new TcpClient("127.0.0.1", 1987))
            {
                new BinaryFormatter().Serialize(peer.GetStream(), new MyPacket(MyPacket.CommandType.VERSION, "99.0.0"));
                Ui.Until(() => Ui.Shown("Inkompatibilis program verziók!"));
                Ui.Until(() => !b.Online);
            }
        }

        [Serializable]
        public class NotAPacket
        {
            public static bool Read;

            [System.Runtime.Serialization.OnDeserialized]
            void Deserialized(System.Runtime.Serialization.StreamingContext context)
            {
                Read = true;
            }
        }

        [Fact]
        public void PeerSendingSomethingElseThanAPacketIsDisconnectedUnread()
        {
            b = new Board();
            b.Get<CheckBox>("acceptInboundConnection").Checked = true;
            System.Threading.Thread.Sleep(200);
            using (TcpClient peer = new TcpClient("127.0.0.1", 1987))
            {
                new BinaryFormatter().Serialize(peer.GetStream(), new NotAPacket());
                // Reads what b sends until b closes the connection.
                Ui.Until(() => peer.Client.Poll(0, SelectMode.SelectRead) && peer.GetStream().Read(new byte[4096], 0, 4096) == 0);
            }
            Assert.False(NotAPacket.Read);
        }

        [Fact]
        public void TrialConnectionEndsAtItsLimit()
        {
            a = new Board();
            b = new Board();
            Board.Connect(a, b);
            typeof(global::FenmeNix.FenmeNix).GetField("connectionTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(a.Form, DateTime.Now.AddMinutes(-30));
            Ui.Until(() => Ui.Shown("A próba verzióban egy kapcsolat legfeljebb 30 percig tarthat!"));
            Ui.Until(() => a.Form.IsDisposed);
        }

        [Fact]
        public void SharedBoardShowsTheOthersDrawingAndPage()
        {
            a = new Board();
            b = new Board();
            Board.Connect(a, b);
            a.Draw(new Point(100, 100), new Point(200, 200));
            Point mid = a.OnImage(150, 150);
            // b draws the line on its form's thread, which runs only when this thread pumps.
            System.Threading.Thread.Sleep(1000);
            Assert.False(b.Near(mid.X, mid.Y, a.Pen.Color));
            Ui.Until(() => b.Near(mid.X, mid.Y, a.Pen.Color));

            a.Get<RadioButton>("Landscape").Checked = true;
            a.Get<CheckBox>("pageBorder").Checked = false;
            Ui.Until(() => b.Get<RadioButton>("Landscape").Checked && !b.Get<CheckBox>("pageBorder").Checked);
            a.Get<CheckBox>("pageBorder").Checked = true;
            Ui.Answer = DialogResult.OK;
            a.Click("clearButton");
            Ui.Until(() => b.Pixel(mid.X, mid.Y, Ui.Field<Color>(a.Form, "bgColor")) && b.Near(145, 300, Color.Red));

            Ui.Choose(Board.Image(Color.Red));
            a.Click("loadButton");
            Ui.Until(() => b.Pixel(1000, 900, Color.Red));

            int printDialogs = 0;
            var choose = Ui.Choose(Board.Image(Color.Blue, 297, 210));
            Ui.Dialog = d =>
            {
                if (d is PrintDialog) System.Threading.Interlocked.Increment(ref printDialogs); // on each board's own thread
                return choose(d);
            };
            a.Click("loadTestSheedButton");
            Ui.Until(() => b.Pixel(400, 300, Color.Blue) && printDialogs == 2);

            PictureBox cursor = Ui.Field<PictureBox>(b.Form, "rCursor");
            Ui.Raise(a.Form, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 300, 201, 0));
            Ui.Until(() => cursor.Visible);
            // Shown on the screen: its window lies inside the picture box's.
            PictureBox box = b.Get<PictureBox>("pictureBox");
            Assert.Equal(box.PointToScreen(cursor.Location), cursor.PointToScreen(Point.Empty));
            a.Get<CheckBox>("sendCursor").Checked = false;
            Ui.Until(() => !cursor.Visible);
        }
    }
}
